/*
 * Loyalty-point enumerations covering buying for points, where the customer coefficient applies,
 * transaction errors, states and types, and when order points are submitted. Every enum starts at
 * 0, so default(T) is its first member.
 */
namespace Quaretix.InShop.BusinessLayer.Loyalty
{

	public enum CanBuyForPointsEnum : int
	{
		UNSPECIFIED = 0,
		ENABLED = 1,
		DISABLED = 2,
	}
	
	public enum CustomerCoefficientUsageEnum : int
	{
		ONREQUIREDPRICE = 0,
		ONGAINEDPOINTS = 1,
	}
	
	public enum EnumPointsTransactionError : int
	{
		NO_ERROR = 0,
		GOING_TO_DEBET = 1,
		TRANSACTION_DUPLICITY = 2,
        NO_UPDATENABLE = 3
    }

    public enum EnumPointsTransactionState: int
	{
		COMMITTED = 0,
		PREPARED = 1,
		CANCELED = 2,
		NOT_VALID = 3,
	}
	
	public enum EnumPointsTransactionType: int
	{
		ORDER_BONUS = 0,
		POINTS_PAY = 1,
		OTHER = 2,
        ADMINISTRATOR = 3
    }
	
	public enum OrderPointsSubmittingEnum: int
	{
		IMMEDIATELY = 0,
		WHENEXECUTED = 1,
	}
}
