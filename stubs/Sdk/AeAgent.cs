// Stands in for the analytics SDK's Unity binding (AeAgent): each call is only recorded in
// s_calls, nothing is sent anywhere.
using System.Collections.Generic;

public class AeAgent
{
	/// <summary>Every call so far, oldest first: the method name followed by its arguments.</summary>
	public static List<object[]> s_calls = new List<object[]>();

	public static void _onChargeRequest(string p_orderId, string p_itemName, int p_amount, int p_currencyType, int p_virtualAmount, int p_payType)
	{
		s_calls.Add(new object[] { "_onChargeRequest", p_orderId, p_itemName, p_amount, p_currencyType, p_virtualAmount, p_payType });
	}

	public static void _onChargeSuccess(string p_orderId)
	{
		s_calls.Add(new object[] { "_onChargeSuccess", p_orderId });
	}

	public static void _onEvent(string p_eventId, string p_label, string p_value, string p_extra)
	{
		s_calls.Add(new object[] { "_onEvent", p_eventId, p_label, p_value, p_extra });
	}

	public static void _setUserId(string p_userId)
	{
		s_calls.Add(new object[] { "_setUserId", p_userId });
	}

	public static void _startSession()
	{
		s_calls.Add(new object[] { "_startSession" });
	}
}
