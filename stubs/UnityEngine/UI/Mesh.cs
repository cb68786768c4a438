// Stands in for Unity's UI package part Mesh: UIVertex, VertexHelper and BaseMeshEffect.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    /// <summary>
    /// A UI mesh: vertices and the triangle indices into them.
    /// </summary>
    public class VertexHelper
    {
        private readonly List<UIVertex> m_Verts = new List<UIVertex>();
        private readonly List<int> m_Indices = new List<int>();

        public void Clear()
        {
            m_Verts.Clear();
            m_Indices.Clear();
        }

        /// <summary>
        /// Replaces stream's contents with one vertex per triangle corner.
        /// </summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int index in m_Indices)
            {
                stream.Add(m_Verts[index]);
            }
        }

        /// <summary>
        /// Adds triangles given as three vertices each.
        /// </summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            foreach (UIVertex vert in verts)
            {
                m_Indices.Add(m_Verts.Count);
                m_Verts.Add(vert);
            }
        }
    }

    /// <summary>
    /// A component that changes the mesh of the Graphic beside it.
    /// </summary>
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
