/*
 * Moves this object toward mainCar by up to 0.5 units every frame, and hides it one second after
 * each enable; disabling cancels that pending timer.
 */
using UnityEngine;

public class GotDollarHit : MonoBehaviour
{
    public GameObject mainCar;

    public void Deactivate()
    {
        this.gameObject.SetActive(false);
        CancelInvoke();
    }

    private void OnEnable()
    {
        Invoke("Deactivate", 1f);
    }

    private void OnDisable()
    {
        CancelInvoke();
    }

    void Update()
    {
        this.gameObject.transform.position = Vector3.MoveTowards(this.gameObject.transform.position, mainCar.transform.position, 0.5f);
    }
}
