/*
 * Scene singleton holding the one child Coin; Create finds it by name and initialises it, so it
 * must run before the coin property is used.
 */
using UnityEngine;

public class ALMENIXCoinContainer : MonoBehaviour
{
    protected static ALMENIXCoinContainer instance = null;

    public static ALMENIXCoinContainer Instance { get { return instance; } }

    public ALMENIXCoin coin { get; private set; }

    void Awake() {
        if (instance != null && instance != this) {
            Destroy(this.gameObject);

            return;
        }

        instance = this;
    }

    void OnApplicationQuit() {
        instance = null;
    }

    public void Create()  {
        coin = this.transform.Find("Coin").GetComponent<ALMENIXCoin>();
        coin.Create();
    }
}
