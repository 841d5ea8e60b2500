/// <summary>
/// Order id and payment id, filled by PaymentDataManager.PayGetOrderIdMsgInit.
/// </summary>
public class PayGetOrderIdMsg
{
    public int mOrderId;
    public int mPaymentProId;
    public PayGetOrderIdMsg()
    {
        
    }
}
