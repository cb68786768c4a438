/*
 * Recolours a UI graphic after its mesh is built, so the colour runs from bottomColor at the
 * lowest vertex to topColor at the highest. ModifyMesh copies the vertices out as a triangle
 * stream. ApplyGradient finds the vertical range, then sets each vertex colour by its relative
 * height, and ModifyMesh rebuilds the mesh from the edited list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[AddComponentMenu("UI/Effects/GradientTopToBottom")]
public class GradientTopToBottom : BaseMeshEffect
{
    [SerializeField]
    private Color32 topColor = Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;

    //这个可以让gradient修改mesh生成以后的图片（顶点法）
    public override void ModifyMesh(VertexHelper vh)
    {
        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        ApplyGradient(vertexList, 0, vertexList.Count);

        // Clearing first stops the original vertices from staying in the mesh alongside the
        // recoloured ones.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
    {
        if (start >= end)
        {
            return;
        }

        // Both bounds start at the first vertex's y, so the scan can only widen them.
        float bottomPos = vertexList[0].position.y;
        float topPos = vertexList[0].position.y;

        for (int i = start; i < end; i++)
        {
            float yPos = vertexList[i].position.y;
            if (yPos > topPos)
            {
                topPos = yPos;
            }
            else if (yPos < bottomPos)
            {
                bottomPos = yPos;
            }
        }

        float height = topPos - bottomPos;

        for (int j = start; j < end; j++)
        {
            UIVertex v = vertexList[j];
            // The blend factor is the vertex's height as a fraction of the span: with bottom -50
            // and top 50, a vertex at y 0 gets 0.5, halfway between the two colours.
            v.color=Color32.Lerp(bottomColor, topColor, (v.position.y - bottomPos) / height);
            vertexList[j] = v;
        }
    }
}
