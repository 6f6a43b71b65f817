using UnityEngine;
using Xunit;

public class DevicePluginTests
{
	public class Receiver : MonoBehaviour
	{
		public string m_channel;
		public string m_serverName;

		public void onChannel(string p_channel) { m_channel = p_channel; }
		public void onServerName(string p_serverName) { m_serverName = p_serverName; }
	}

	[Fact]
	public void GetResourcesHelperAnswersThroughTheRegisteredCallbacksOnTheNextFrame()
	{
		GameObject gameObject = new GameObject("PluginReceiver");
		Receiver receiver = gameObject.AddComponent<Receiver>();
		GetResourcesHelper.setGameObject(gameObject.name);
		GetResourcesHelper.setChannelCallback("onChannel");
		GetResourcesHelper.setServerNameCallback("onServerName");
		GetResourcesHelper.init();
		GetResourcesHelper.GetChannel();
		GetResourcesHelper.GetServerName();
		Assert.Null(receiver.m_channel);

		Engine.step(0.016f);

		Assert.False(string.IsNullOrEmpty(receiver.m_channel));
		Assert.False(string.IsNullOrEmpty(receiver.m_serverName));
	}
}
