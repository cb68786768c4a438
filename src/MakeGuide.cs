/*
 * Component that holds an inspector-editable list of GuideUI entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class MakeGuide : MonoBehaviour
{
    public List<GuideUI> guideList = new List<GuideUI>();
}
