/// <summary>
/// Which thanks message ThanksMenu shows after diamonds are received or given.
/// </summary>
public enum ThanksEnum
{
	ReceiveDiamonds,
	GiveRatingDiamonds,
	GiveFeedbackDiamonds
}
