using System.Collections;

/// <summary>
/// The dressable parts of a player's model: sections by id (skin, jersey, hair, gear slots) and the
/// items put on them. Each item goes to the section of its id, which builds it on the model.
/// </summary>
[System.Serializable]
public class Body
{
	private Hashtable m_sections;

	public Body()
	{
		m_sections = new Hashtable();
	}

	public virtual void regSection(Bodysection p_section)
	{
		m_sections[p_section.id] = p_section;
	}

	/// <summary>
	/// An item whose section was not registered is ignored.
	/// </summary>
	public virtual void addBodyitem(Bodyitem p_item)
	{
		Bodysection section = m_sections[p_item.section] as Bodysection;
		if (null != section)
		{
			section.add(p_item);
		}
	}

	/// <summary>
	/// Builds the item again (a jersey after the team's colours changed).
	/// </summary>
	public virtual void refreshBodyitem(Bodyitem p_item)
	{
		Bodysection section = m_sections[p_item.section] as Bodysection;
		if (null != section)
		{
			section.refresh(p_item);
		}
	}

	public virtual void unload()
	{
		foreach (DictionaryEntry entry in m_sections)
		{
			(entry.Value as Bodysection).unload();
		}
		m_sections.Clear();
	}
}
