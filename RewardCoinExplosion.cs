/*
 * Plays a coin burst on a parent container. A JSON list of paths is loaded once from resources.
 * Each call to sendWave spawns one rotating-coin container per entry, for each of two waves. Each
 * coin tweens along its entry's points while scaling, then fades out. Every spawned coin is
 * tracked in m_containers and is disposed through disposeContainer when its main tween completes,
 * which also removes it from the list.
 */
using System;
using System.Collections;
using Boo.Lang;
[Serializable]
public class RewardCoinExplosion : UIContainer
{
	
private UIContainer m_parentContainer;

private UnityScript.Lang.Array m_data;

private UnityScript.Lang.Array m_containers;

public RewardCoinExplosion(UIContainer p_parent) : base(true)
{
m_parentContainer = p_parent;
_init();
}

private  void _init()
{
// The resource must decode to a JSON array, and each element must be a table with the points,
// startScale, endScale, time and rotation keys that sendWave reads.
UnityScript.Lang.Array data = ((MiniJSON.MiniJSON.jsonDecode((UnityEngine.Resources.Load("UIData/RewardCoinExplosion") as UnityEngine.TextAsset).text) as System.Collections.ArrayList).ToArray());
m_data = data;
m_containers = new UnityScript.Lang.Array();
}

private  void disposeContainer(UIContainer p_container)
{
// Runs as the completion callback of each coin's position and scale tween, so the list holds only
// coins whose main tween has not yet completed.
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
UISprite sprite = new UISprite();
sprite.animation = "rotating_coin";
sprite.width = 125;
sprite.height = 125;
rc.width = 125;
rc.height = 125;
rc.addElement(sprite);
parent.addElement(rc);
// Parks the coin at y -1000 until its delayed tween starts moving it along posArr.
rc.y = -1000;
rc.scale = UnityScript.Lang.UnityBuiltins.parseFloat((ent["startScale"].ToString()));
endScale = (UnityScript.Lang.UnityBuiltins.parseFloat((ent["endScale"].ToString())));
m_containers.push(rc);
time = (UnityScript.Lang.UnityBuiltins.parseFloat((ent["time"].ToString())));
// The delay is a random 0 to 2 seconds plus one second per wave index, so wave 0 starts within 0
// to 2 s and wave 1 within 1 to 3 s, and the two waves overlap.
start = UnityEngine.Random.value * 2.0f + 1.0f * w;
rot = (UnityScript.Lang.UnityBuiltins.parseFloat((ent["rotation"].ToString())));
rc.rotation = rot;
rc.tweenTo(time, start, new[] {new Hash {
{"target", TargetVar.position},
{"value", posArr}
},new Hash {
{"target", TargetVar.scale},
{"value", endScale}
}}, new UICallable(new System.Action<UIContainer>(disposeContainer)), 2);
// The fade lasts 18% of the travel time and starts halfway through it. For example, time 2 gives a
// 0.36 s fade that begins 1 s after the coin starts, so it ends at 68% of the path, before
// disposal.
rc.tweenTo(time * 0.18f, time * 0.5f + start, new[] {new Hash {
{"target", TargetVar.alpha},
{"value", 0.0f}
}}, null, 2);
}
}
}


}
