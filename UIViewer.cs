/*
 * MonoBehaviour that builds a UIContainer from the JSON TextAsset in Target during Awake, then
 * updates and renders it on every OnGUI call.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class UIViewer : MonoBehaviour
{
    public TextAsset Target;
    private UIContainer m_viewer;
    
    public UIViewer()
    {
    }
    
    public virtual void OnGUI()
    {
        m_viewer.update();
        m_viewer.render();
    }
    
    public virtual void Awake()
    {
        m_viewer = new UIContainer(true);
        // Target must be assigned, and its text must decode to a JSON object.
        m_viewer.fromJSON(MiniJSON.MiniJSON.jsonDecode(Target.text) as Hashtable, false);
    }
    
    public virtual void Start()
    {
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void Main()
    {
    }
}
