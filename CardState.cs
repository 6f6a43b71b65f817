/*
 * Where a card sits; the Plus values combine two locations.
 */
#pragma warning disable 1591

using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public enum CardState
{
    Unknown,
    Lineup,
    Deck,
    Storage,
    LineupPlusDeck,
    DeckPlusStorage,
}
