/*
 * Holds one payload retry record with payload, shop_id, order_id and status, starting empty, zero
 * and NOT_USE, and every value freely settable.
 */
using static Share.Const_Shop;

public class PayloadRetryData
{
	private E_PayloadState status;

	public PayloadRetryData()
	{
		payload = string.Empty;
		shop_id = 0;
		status = E_PayloadState.NOT_USE;
		order_id = string.Empty;
	}

	public string payload { get; set; }
	public int shop_id { get; set; }
	public string order_id { get; set; }
	public E_PayloadState Status
	{
		get { return status; }
		set { status = value; }
	}
}
