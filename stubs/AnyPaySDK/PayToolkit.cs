/* ------------------------------------
 * Stand-in for the AnyPay billing SDK: not rebuilt here.
 * No billing service is here: it names no payment type and knows no product.
 * ------------------------------------
 */
namespace AnyPaySDK
{
	public class PayToolkit
	{
		private static PayToolkit instance = new PayToolkit();

		public static PayToolkit GetInstance()
		{
			return instance;
		}

		public string GetPaymentType()
		{
			return string.Empty;
		}

		public string GetProductDesc(string pointId)
		{
			return string.Empty;
		}

		public float GetVirtualCurrency(string pointId)
		{
			return 0;
		}
	}
}
