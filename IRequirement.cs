/*
 * Single-method contract deciding whether a Player meets a requirement.
 */
using UnityEngine;
using Boo.Lang;

public interface IRequirement
{
    bool isMet(Player p_player);
}
