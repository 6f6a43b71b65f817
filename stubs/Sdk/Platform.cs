// Stands in for the share SDK's platform names (Platform): the SNS targets the share sheet offers.
public class Platform
{
	public const string SNS_SINA_WEIBO_PLATFORM = "sina_weibo";
	public const string SNS_QZONE_PLATFORM = "qzone";
	public const string SNS_WECHAT_FRIEND_PLATFORM = "wechat_friend";
	public const string SNS_WECHAT_FRIEND_CIRCLE_PLATFORM = "wechat_friend_circle";
}
