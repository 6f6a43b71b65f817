/*
 * Callback interface taking one GameEntity and returning a bool.
 */
using UnityEngine;
using Boo.Lang;

public interface EntityIterator
{
    bool onEntity(GameEntity p_entity);
}
