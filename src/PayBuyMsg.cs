/// <summary>
/// Holds the payment configuration id of a purchase.
/// </summary>
public class PayBuyMsg
{
    public int mPaymentProId;

    public PayBuyMsg()
    {
        
    }
}
