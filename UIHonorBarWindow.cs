/*
 * A window that adds the honor bar layout to its JSON children before the base builds it, unless
 * that exact table object is already listed. dispose resets the stored honor value to zero.
 */
using System;
using System.Collections;
[Serializable]
public class UIHonorBarWindow : UIWindowWithBar
{
	
protected System.Int32 m_honor;

public UIHonorBarWindow(Game p_game) : base(p_game)
{
}

public override void fromJSON(Hashtable p_obj, System.Boolean p_isChild)
{
Hashtable h = UIContainer.loadFile("UIData/HonorBar");
// p_obj must contain a children list, and the caller's table is changed in place.
ArrayList kids = p_obj["children"] as ArrayList;
if (!kids.Contains(h))
{
kids.Add(h);
}
m_doFromJson = false;
base.fromJSON(p_obj, p_isChild);
}

public override void dispose()
{
base.dispose();
m_honor = 0;
}
}
