/*
 * Orderings available for sorting a deck, numbered zero to three.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public enum DeckSortType
{
    Strongest,
    Weakest,
    Newest,
    Evolvable,
}
