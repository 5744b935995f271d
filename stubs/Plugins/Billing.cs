// Stand-in for the in-app billing plug-in: it logs its calls and never reports a purchase.
using UnityEngine;

public class BillingManager
{
    public static readonly BillingManager Instance = new BillingManager();

    public void MapSKU() => Debug.Log("Billing: SKUs mapped");
    public void Init() => Debug.Log("Billing: init (nothing purchased)");
}
