/// <summary>
/// Plain holder of a product id and its purchase state.
/// </summary>
public class PurchaseInfo {
	public string productId;
	public string purchaseState;
}
