/*
 * Creates a generic player prefab, collects its skeleton bones, and dresses it through a Body
 * whose sections each use a responser holding this object. init() runs in the constructor: it
 * builds the skeleton first, then registers the sections, then adds skin, jersey, hair or head
 * gear, arm gear and feet gear or default shoes from the player's vo. getBoneByName and bindBones
 * let meshes and Player3D find bones by name. The jersey item is kept so that refreshPlayerBody3D
 * can apply it again later.
 */
using System;

[System.Serializable]
public class PlayerBody3D
{
	private Bodyitem m_jerseyItem;
	private Player m_player;
	private Root3D m_root3D;
	private UnityEngine.GameObject m_gameObject;
	private UnityEngine.Transform[] m_bones;
	private Body m_body;
	
	public PlayerBody3D(Root3D p_root3D, Player p_player)
	{
		m_root3D = p_root3D;
		m_player = p_player;
		this.init();
	}
	
	public virtual void unload()
	{
		m_body.unload();
		m_gameObject.transform.parent = null;
		m_root3D.deleteObject(m_gameObject);
		m_gameObject = null;
		m_root3D = null;
		m_player = null;
		m_bones = null;
		m_body = null;
	}
	
    /// <summary>
    /// A linear search that returns the first bone with a matching name, or null if none matches;
    /// Player3D caches its results once at load time.
    /// </summary>
    public virtual UnityEngine.Transform getBoneByName(string p_name)
    {
        int i;
        UnityEngine.Transform[] arr;
        int length;

        for (i = 0, arr = m_bones, length = arr.Length; i < length; i += 1)
        {
            if (arr[i].name == p_name)
            {
                return arr[i];
            }
        }
        return null;
    }
	
	public virtual void bindBones(UnityEngine.GameObject p_gameObject)
	{
		UnityEngine.Component[] renderers;
		int k;
		int length;
		int boneCount;
		UnityEngine.Transform[] bones;
		int j;

		// Rebinds every skinned mesh under the given object to this body's bones by name, so the
		// mesh deforms with this skeleton; any name not found becomes a null bone.
		renderers = p_gameObject.GetComponentsInChildren(typeof(UnityEngine.SkinnedMeshRenderer));
		for (k = 0, length = renderers.Length; k < length; k += 1)
		{
			UnityEngine.SkinnedMeshRenderer meshRenderer;

			meshRenderer = renderers[k] as UnityEngine.SkinnedMeshRenderer;
			boneCount = meshRenderer.bones.Length;
			bones = new UnityEngine.Transform[boneCount];
			for (j = 0; j < boneCount; j += 1)
			{
				bones[j] = getBoneByName(meshRenderer.bones[j].name);
			}
			meshRenderer.bones = bones;
			meshRenderer.updateWhenOffscreen = true;
		}
	}
	
	public virtual void refreshPlayerBody3D()
	{
		// Only the jersey is refreshed; other body items are left as they are.
		if (m_jerseyItem != null) 
        {
            m_body.refreshBodyitem(m_jerseyItem);
        }
	}
	
	public virtual UnityEngine.GameObject gameObject
	{
		get
		{
			return this.m_gameObject;
		}
	}

	public virtual Player player
	{
		get
		{
			return this.m_player;
		}
	}

	public virtual Root3D root3D
	{
		get
		{
			return this.m_root3D;
		}
	}
	
	private void init()
	{
		// initBody must run first, because the responsers and apply work on m_gameObject and
		// m_bones.
		initBody();
		m_body = new Body();
		m_body.regSection(new Bodysection(-1, new SkinResponser(this)));
		m_body.regSection(new Bodysection(-2, new JerseyResponser(this)));
		m_body.regSection(new Bodysection(1, new HairResponser(this)));
		m_body.regSection(new Bodysection(2, new GearResponser(this)));
		m_body.regSection(new Bodysection(3, new GearResponser(this)));
		m_body.regSection(new Bodysection(4, new GearResponser(this)));
		this.apply();
		ShaderUtility.normal(m_gameObject);
	}
	
	private void apply()
	{
		m_jerseyItem = new Bodyitem(Bodyitem.JERSEY);

		m_body.addBodyitem(new Bodyitem(Bodyitem.SKIN));
		m_body.addBodyitem(m_jerseyItem);
		if (m_player.vo.headGear != null)
		{
			m_body.addBodyitem(new Bodyitem(m_player.vo.headGear));
		}
		// Hair is added when there is no head gear, or when the head gear's modelId is 2.
		if (m_player.vo.headGear == null || 2 == m_player.vo.headGear.modelId)
		{
			m_body.addBodyitem(new Bodyitem(Bodyitem.HAIR));
		}
		if (m_player.vo.armGear != null)
		{
			m_body.addBodyitem(new Bodyitem(m_player.vo.armGear));
		}
		if (m_player.vo.feetGear != null)
		{
			m_body.addBodyitem(new Bodyitem(m_player.vo.feetGear));
		}
		else
		{
			m_body.addBodyitem(new Bodyitem(Bodyitem.SHOES));
		}
	}
	
	private void initBody()
	{
		UnityEngine.Component[] transforms;
		UnityEngine.Transform bone;
		int j;
		int length;
		int boneCount;
		int i;

		// The prefab must contain a Transform tagged "Bone"; if none exists, bone stays null and
		// the call below throws.
		m_gameObject = m_root3D.createFromResource("Prefabs/GenericPlayer");
		m_gameObject.transform.parent = m_root3D.transform;
		transforms = m_gameObject.GetComponentsInChildren(typeof(UnityEngine.Transform));
		bone = null;
		for (j = 0, length = transforms.Length; j < length; j += 1)
		{
			UnityEngine.Transform transform;

			transform = transforms[j] as UnityEngine.Transform;
			if (transform.tag == "Bone")
			{
				bone = transform;
				break;
			}
		}
		transforms = bone.GetComponentsInChildren(typeof(UnityEngine.Transform));
		// Slot 0 holds the root bone, followed by every Transform that GetComponentsInChildren
		// returns from it, which in Unity includes the root itself again.
		boneCount = transforms.Length + 1;
		m_bones = new UnityEngine.Transform[boneCount];
		m_bones[0] = bone;
		for (i = 0; i < boneCount - 1; i += 1)
		{
			m_bones[i + 1] = transforms[i] as UnityEngine.Transform;
		}
	}
}
