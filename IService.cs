/*
 * Server calls the game makes: each takes a parameter Hashtable and an ICallable for the reply,
 * and each except purchaseItem returns an HttpRequest.
 */
#pragma warning disable 1591

using System.Collections;
using UnityEngine;
using Boo.Lang;

public interface IService
{
    HttpRequest login(Hashtable l_hash, ICallable callback);
    HttpRequest getCards(Hashtable l_hash, ICallable callback);
    HttpRequest useCard(Hashtable l_hash, ICallable callback);
    HttpRequest createTeam(Hashtable l_hash, ICallable callback);
    HttpRequest startLeagueMatch(Hashtable l_hash, ICallable callback);
    HttpRequest endLeagueMatch(Hashtable l_hash, ICallable callback);
    HttpRequest startTraining(Hashtable p_hash, ICallable p_callback);
    HttpRequest endTraining(Hashtable p_hash, ICallable p_callback);
    /// <summary>
    /// Takes plain strings instead of a Hashtable and returns nothing.
    /// </summary>
    void purchaseItem(string itemNumber, ICallable callback, string userId);
}
