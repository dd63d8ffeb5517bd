/*
 * Holds references to the upgrades and store panel objects and exposes upgrade and purchase
 * methods for UI buttons.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{
    public GameObject upgrades;
    public GameObject store;
   
    public void UpgradeMagnet()
    {

    }

    public void UpgradeShield()
    {

    }

    public void UpgradeSpeedBooster()
    {

    }

    public void UpgradeDoubleCoins()
    {

    }

    public void BuyAngelEmoji()
    {

    }

   
    
}
