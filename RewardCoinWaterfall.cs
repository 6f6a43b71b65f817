/*
 * Runs a looping coin shower on a parent container, using a JSON list of paths loaded from
 * resources. start sets the playing flag and shows the container. Each update then calls sendWave
 * whenever at most one tracked coin remains, so new waves keep coming until stop clears the flag.
 * sendWave spawns two waves of money icons per entry, each tweened along the entry's points with a
 * random spin and a scale change, then faded. Each coin removes itself from m_containers when its
 * main tween completes.
 */
using System;
using System.Collections;
using Boo.Lang;
[Serializable]
public class RewardCoinWaterfall : UIContainer
{
	
private UnityScript.Lang.Array m_containers;

private UnityScript.Lang.Array m_data;

private UIContainer m_parentContainer;

private bool m_playing;

public RewardCoinWaterfall(UIContainer p_parent) : base(true)
{
m_parentContainer = p_parent;
_setup();
}

private  void _setup()
{
UnityScript.Lang.Array data = ((MiniJSON.MiniJSON.jsonDecode((UnityEngine.Resources.Load("UIData/RewardCoinWaterfall") as UnityEngine.TextAsset).text) as System.Collections.ArrayList).ToArray());
m_data = data;
m_containers = new UnityScript.Lang.Array();
}

private  void disposeContainer(UIContainer p_container)
{
p_container.dispose();
if (null != m_containers)
{
m_containers.Remove(p_container);
}
}

public virtual  void sendWave()
{
UnityScript.Lang.Array data = m_data;
float time = default(float);
float start = default(float);
float rot = default(float);
float endScale = default(float);
UIContainer parent = m_parentContainer;
System.Int32 waveCount = 2;
for (System.Int32 w = 0; w < waveCount; w++)
{
for (System.Int32 i = 0; i < data.length; i++)
{
System.Collections.Hashtable ent = data[i] as System.Collections.Hashtable;
UnityScript.Lang.Array pts = (((object[])(ent["points"] as System.Collections.ArrayList).ToArray()));
UnityScript.Lang.Array posArr = new UnityScript.Lang.Array();
for (System.Int32 j = 0; j < pts.length; j++)
{
System.Collections.Hashtable posHash = pts[j] as System.Collections.Hashtable;
UnityEngine.Vector2 newPos = UnityEngine.Vector2.zero;
newPos.x = UnityScript.Lang.UnityBuiltins.parseInt((posHash["x"].ToString()));
newPos.y = UnityScript.Lang.UnityBuiltins.parseInt((posHash["y"].ToString()));
posArr.push(newPos);
}
UIRotateContainer rc = new UIRotateContainer();
UIImage slice = new UIImage();
slice.image = "HUD/V2/Money";
slice.height = 47;
slice.width = 50;
// The image sits 100 to the left of its container's origin, so it is drawn offset from the
// position that the container itself tweens.
slice.x = -100;
rc.width = 50;
rc.height = 47;
rc.addElement(slice);
parent.addElement(rc);
rc.y = -1000;
rc.scale = UnityScript.Lang.UnityBuiltins.parseFloat((ent["startScale"].ToString()));
endScale = (UnityScript.Lang.UnityBuiltins.parseFloat((ent["endScale"].ToString())));
m_containers.push(rc);
time = (UnityScript.Lang.UnityBuiltins.parseFloat((ent["time"].ToString())));
float r = (UnityEngine.Random.value);
// Random spin: r below 0.5 gives a negative angle and r of 0.5 or more a positive one, scaled by
// 360. For example, r 0.25 gives -90 degrees and r 0.75 gives 270 degrees.
rot = r * ((0.5f <= r) ? 2 : (-2)) * 180.0f;
start = UnityEngine.Random.value * 2.0f + 1.0f * w;
rc.tweenTo(time, start, new[] {new Hash {
{"target", TargetVar.position},
{"value", posArr}
},new Hash {
{"target", TargetVar.rotation},
{"value", rot}
},new Hash {
{"target", TargetVar.scale},
{"value", endScale}
}}, new UICallable(new System.Action<UIContainer>(disposeContainer)), 2);
// The fade lasts 40% of the travel time and starts at the midpoint, so it finishes at 90% of the
// path, before the main tween ends.
rc.tweenTo(time * 0.4f, time * 0.5f + start, new[] {new Hash {
{"target", TargetVar.alpha},
{"value", 0.0f}
}}, null, 2);
}
}
}


public virtual  void start()
{
m_playing = true;
visible = true;
}

public override void update()
{
base.update();
if (null != m_containers)
{
// A threshold of one lets the next wave begin while the last coin is still finishing. sendWave
// pushes its coins at once, so the count rises above one straight away when the data has entries.
// With empty data, sendWave runs on every update.
if (m_containers.length <= 1 && m_playing)
{
sendWave();
}
}
}

public virtual  void stop()
{
m_playing = false;
visible = false;
}

public override void dispose(bool p_deep)
{
base.dispose(p_deep);
// After dispose, m_containers is null, and update's null check then stops further waves.
m_containers.Clear();
m_containers = null;
m_data.Clear();
m_data = null;
}
}
