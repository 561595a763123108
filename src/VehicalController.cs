/*
 * Reacts to trigger volumes the vehicle enters: a "mission" or "Finish" trigger is hidden so it
 * fires only once, and the matching static flag on GameplayController is raised.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class VehicalController : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag== "mission")
        {
            col.gameObject.SetActive(false);
            GameplayController.MissionComplete = true;
        }

        // This is a separate if rather than else, so both tags are checked on every contact.
        if (col.gameObject.tag == "Finish")
        {
            col.gameObject.SetActive(false);
            GameplayController.GameOverTrigger = true;
        }
    }
}
