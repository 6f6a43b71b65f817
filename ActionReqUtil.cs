/*
 * Loads skill-unlock requirements from a JSON text resource into a single, lazily created instance
 * and serves them two ways. The constructor runs _init, which fills a hashtable keyed by both user
 * level and name. It then calls getFreshList, which decodes the same resource again into a list
 * sorted by id. Callers reach everything through instance().
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

[System.Serializable]
public class ActionReqUtil
{
    bool m_init;
    Hashtable m_table;
    List<ActionRequirement> m_requirementsList;
    [System.NonSerializedAttribute]
    static object s_instance;
    string m_rescourceFile = "DataTables/UserUnlockedSkills_CN";
    ActionReqUtil()
    {
        _init();
    }
    public static ActionReqUtil instance()
    {
        if (null == s_instance)
            s_instance = new ActionReqUtil();
        return s_instance as ActionReqUtil;
    }
    void _init()
    {
        Hashtable generalAchievements = MiniJSON.MiniJSON.jsonDecode((Resources.Load(m_rescourceFile) as TextAsset).text) as Hashtable;
        m_table = new Hashtable();
        ActionRequirement requirement = null;

        // Each requirement is stored under its int level and under its name. If two entries share
        // a level, whichever the key order visits last wins.
        foreach (string key in generalAchievements.Keys)
        {
            requirement = new ActionRequirement(generalAchievements[key] as Hashtable);
            int l = requirement.userLevel;
            m_table[l] = requirement;
            m_table[requirement.name] = requirement;
        }
        getFreshList();
    }
    void getFreshList()
    {
        Hashtable generalAchievements = MiniJSON.MiniJSON.jsonDecode((Resources.Load(m_rescourceFile) as TextAsset).text) as Hashtable;
        m_requirementsList = new List<ActionRequirement>();
        ActionRequirement requirement = null;
        foreach (string key in generalAchievements.Keys)
        {
            requirement = new ActionRequirement(generalAchievements[key] as Hashtable);
            int l = requirement.userLevel;
            m_requirementsList.Add(requirement);
        }
        m_requirementsList.Sort(compareID);
    }
    public int compareID(ActionRequirement a, ActionRequirement b)
    {
        return a.id.CompareTo(b.id);
    }
    public List<ActionRequirement> getSkillRequirementsList()
    {
        return m_requirementsList;
    }
    public ActionRequirement getUnlockForLevel(int p_level)
    {
        ActionRequirement r = m_table[p_level] as ActionRequirement;
        // A level with no entry gives null from the hashtable, so callers get null rather than an
        // exception.
        return null == r ? null : r;
    }

    public string getUnlickSkillNameByLevel(int p_level)
    {
        ActionRequirement r = getUnlockForLevel(p_level);
        return null != r ? r.name : null;
    }
}
