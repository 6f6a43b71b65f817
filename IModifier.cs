/*
 * Modifier contract: a type code, position and value, a Team check, and application to a Player.
 */
using UnityEngine;
using Boo.Lang;

public interface IModifier
{
    int type();
    object position {
        get;
    }
    object value {
        get;
    }
    void resetModifier();
    void apply(Player p_player);
    bool isMet(Team p_team);
    void debug(Team p_team);
}
