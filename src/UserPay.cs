/// <summary>
/// Purchase count for one payment configuration id, filled by PaymentDataManager.ChangeUserPay.
/// </summary>
public class UserPay
{
    //充值编号
    public int tPaymentProId;
    //充值次数
    public int tNum;

    public UserPay()
	{

	}

}
