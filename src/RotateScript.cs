using UnityEngine;

public class RotateScript : MonoBehaviour
{
   

    void Update()
    {
        this.transform.Rotate(new Vector3(0, 2, 0));


        
        // While the magnet is on, coins within 10 units fly to the coin picker at 20 units per
        // second. Each frame pushes StopCoins back, so it turns the magnet off only 10 seconds
        // after this coin last saw it on, and calls from earlier frames cannot cut a later magnet
        // short.
        if(_GameManager.Instance.magnetOn)
        {
            if(Vector3.Distance(this.transform.position,_Player_PickUps.pickUps.gameObject.transform.position) < 10)
            {
                this.transform.position = Vector3.MoveTowards(this.transform.position, _Player_PickUps.pickUps._Coin_Picker.position, 20 * Time.deltaTime);

            }

            CancelInvoke("StopCoins");
            Invoke("StopCoins", 10);
        }

    }

     void StopCoins()
    {
        _GameManager.Instance.magnetOn = false;
    }


}
