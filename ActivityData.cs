using System;

/// <summary>
/// Operation event types (OperationEventType) that make store items buy-one-get-one: cards bought
/// with coins, and coins bought with diamonds.
/// </summary>
[Serializable]
public class ActivityData
{
	public const int TYPE_CARDS_BOCO_X3 = (int)OperationEventType.ONEFREEGOLD;
	public const int TYPE_COIN_BOCO_X3 = (int)OperationEventType.ONEFREEDIAMOND;
}
