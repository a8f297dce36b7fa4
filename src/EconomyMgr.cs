using UnityEngine;

/// <summary>
/// Per business economy, indexed by business: first cost, level cost coefficient, cycle time in seconds and
/// revenue of one cycle at level 1.
/// </summary>
public class EconomyMgr : MonoBehaviour
{
    public static EconomyMgr Instance;

    public double[] InitialCost = new double[MyProfile.NumItems];
    public double[] costCoefficient = new double[MyProfile.NumItems];
    public double[] baseTime = new double[MyProfile.NumItems];
    public double[] baseRevenue = new double[MyProfile.NumItems];

    void Awake()
    {
        Instance = this;
    }
}
