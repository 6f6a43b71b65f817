/*
 * Keeps a list of guide objects built from numeric ids and runs at most one of them at a time.
 * Each update either runs the active guide and drops it once its trigger no longer holds, or, when
 * none is active, scans the list in order and enters the first guide whose trigger holds.
 * Switching always exits the old guide before entering the new one. Completed ids reported by a
 * guide are sent to the service layer and removed from the list, so they are not offered again.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class TutorialController
{
    private Game m_game;
    /// <summary>
    /// The active guide, or null when none is running.
    /// </summary>
    private Guide m_guide;
    /// <summary>
    /// Candidate guides in the order their ids were given; this order decides which one wins when
    /// several triggers hold at once.
    /// </summary>
    private UnityScript.Lang.Array m_guides;

    public TutorialController(Game p_game)
    {
        m_game = p_game;
        m_guides = new UnityScript.Lang.Array();
    }

    public virtual void update(int p_time)
    {
        if (m_guide != null)
        {
            // The guide runs before its trigger is rechecked; the repeated null test covers
            // m_guide being cleared during execute.
            m_guide.execute(this, p_time);
            if (m_guide != null && m_guide.triggered(this) == false)
            {
                // A guide whose trigger stops holding is exited and dropped, but it stays in
                // m_guides and can be entered again later.
                m_guide.exit(this);
                m_guide = null;
            }
        }
        else
        {
            // Only the first guide whose trigger holds is entered; the rest wait for later
            // updates.
            for (int i = 0; i < m_guides.length; i++)
            {
                if ((m_guides[i] as Guide).triggered(this) == true)
                {
                    changeGuide(m_guides[i] as Guide);
                    break;
                }
            }
        }
    }

    public virtual void initialize(string p_stringIds)
    {
        // Calling initialize again discards earlier guides; a null or empty string leaves the list
        // empty.
        m_guides = new UnityScript.Lang.Array();
        if (null == p_stringIds || string.Empty == p_stringIds)
            return;
        // `","[0]` is the comma character, so "1,5,22" yields guides 1, 5 and 22 in that order.
        // int.Parse throws on any non-numeric piece, including the empty piece left by a trailing
        // comma.
        string[] ids = p_stringIds.Split(","[0]);
        foreach (string id in ids)
        {
            addGuide(int.Parse(id));
        }
    }

    public virtual void addGuide(int p_guideId)
    {
        // createGuideById never returns null, so unknown ids still add a guide with id -1.
        Guide guide = createGuideById(p_guideId);
        if (guide != null)
        {
            m_guides.push(guide);
        }
    }

    public virtual void changeGuide(Guide p_guide)
    {
        // The old guide's exit runs before the new guide's enter; passing null just ends the
        // current guide.
        if (m_guide != null)
        {
            m_guide.exit(this);
        }
        m_guide = p_guide;
        if (m_guide != null)
        {
            m_guide.enter(this);
        }
    }

    public virtual void updateToServer(Guide p_guide)
    {
        Hashtable request = new Hashtable();
        request["userId"] = m_game.user.userId;
        request["progressId"] = p_guide.completeIDs;
        // onFTEUpdate ignores the reply, and the removal below does not depend on it.
        ServiceLayer.getService().fteUpdate(request, onFTEUpdate);
        string[] completedIds = p_guide.completeIDs.Split(","[0]);
        for (int i = 0; i < completedIds.Length; ++i)
        {
            string completedId = completedIds[i];
            for (int j = 0; j < m_guides.length; j++)
            {
                // Each completed id removes at most one guide, the first with that id; ids with no
                // matching guide are skipped.
                if ((m_guides[j] as Guide).id == int.Parse(completedId))
                {
                    m_guides.RemoveAt(j);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Ends the active guide but keeps it in m_guides, so a later update may enter it again if its
    /// trigger still holds.
    /// </summary>
    public virtual void guideComplete()
    {
        if (m_guide != null)
        {
            m_guide.exit(this);
            m_guide = null;
        }
    }

    private void onFTEUpdate(string p_string)
    {

    }

    /// <summary>
    /// Ids with no case (17, 18, zero, negatives, or anything above 34) fall to the default. Ids 24
    /// to 28 share one action guide class and ids 29 to 34 share one gesture guide class, each
    /// given a button and a text key.
    /// </summary>
    private Guide createGuideById(int p_id)
    {
        Guide guide = null;
        switch (p_id)
        {
            case 1:
                guide = new NewUser(1);
                break;
            case 2:
                guide = new FirstReward(2);
                break;
            case 3:
                guide = new VisitDeck(3);
                break;
            case 4:
                guide = new UseStorage(4);
                break;
            case 5:
                guide = new LandingPowerUp(5);
                break;
            case 6:
                guide = new RosterPowerUp(6, "5,6");
                break;
            case 7:
                guide = new PowerUp(7);
                break;
            case 8:
                guide = new VisitEquip(8);
                break;
            case 9:
                guide = new VisitTrain(9);
                break;
            case 10:
                guide = new VisitStore(10);
                break;
            case 11:
                guide = new MatchIntroduce(11);
                break;
            case 12:
                guide = new ActionBegin(12);
                break;
            case 13:
                guide = new ActionEnd(13);
                break;
            case 14:
                guide = new GestureBegin(14);
                break;
            case 15:
                guide = new GestureEnd(15);
                break;
            case 16:
                guide = new BoostsAvailable(16);
                break;
            case 19:
                guide = new LandingClockReset(19);
                break;
            case 20:
                guide = new ClockReset(20);
                break;
            case 21:
                guide = new AggressionMeter(21);
                break;
            case 22:
                guide = new RosterSubsitution(22);
                break;
            case 23:
                guide = new VisitSubsitution(23);
                break;
            case 24:
                guide = new ActionGuide(24, Button.DEFEND, "TXT_GUIDE_24");
                break;
            case 25:
                guide = new ActionGuide(25, Button.BLOCK, "TXT_GUIDE_25");
                break;
            case 26:
                guide = new ActionGuide(26, Button.HOLD, "TXT_GUIDE_26");
                break;
            case 27:
                guide = new ActionGuide(27, Button.STEAL, "TXT_GUIDE_27");
                break;
            case 28:
                guide = new ActionGuide(28, Button.SHOOT_THREE, "TXT_GUIDE_28");
                break;
            case 29:
                guide = new GestureGuide(29, Button.FAST_BREAK, "TXT_GUIDE_29");
                break;
            case 30:
                guide = new GestureGuide(30, Button.POST, "TXT_GUIDE_30");
                break;
            case 31:
                guide = new GestureGuide(31, Button.DOUBLE_UP, "TXT_GUIDE_31");
                break;
            case 32:
                guide = new GestureGuide(32, Button.PICK, "TXT_GUIDE_32");
                break;
            case 33:
                guide = new GestureGuide(33, Button.FAKE_SHOT, "TXT_GUIDE_33");
                break;
            case 34:
                guide = new GestureGuide(34, Button.CHEAT, "TXT_GUIDE_34");
                break;
            default:
                guide = new Guide(-1);
                break;
        }
        return guide;
    }

    public virtual Game game
    {
        get
        {
            return m_game;
        }
    }
}
