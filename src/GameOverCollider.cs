/*
 * Ends the round when this object collides with anything: it shows the GameOver panel, hides the
 * car control panel and zeroes the throttle and steering inputs while setting elfreni to 1. None
 * of this runs while ParkCollider.parkDurum is set. A hit from an object named "Car" also sets
 * ReklamCollider, which Update later copies into Menu.birTarafCarpti.
 */
using UnityEngine;
public class GameOverCollider : MonoBehaviour
{
    private GameObject gameOverPanel;
    private GameObject aracPanel;
    public bool onGiris;
    public bool arkaGiris;
    public bool solGiris;
    public bool sagGiris;
    public bool ReklamCollider;
    void Start()
    {
        ReklamCollider = false;
        Menu.birTarafCarpti = false;
        // The lookup chain needs "UI Root", then its child "Camera", then the GameOver and
        // AracPanel children. If any of these is missing, the chain throws.
        gameOverPanel = GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("GameOver").transform.gameObject;
        aracPanel = GameObject.Find("UI Root").transform.FindChild("Camera").transform.FindChild("AracPanel").transform.gameObject;
    }
    void Update()
    {
        if(ReklamCollider)
        {
            if (!Menu.birTarafCarpti)
            {
                Menu.birTarafCarpti = true;
            }
        }
    }
    void OnCollisionEnter(Collision col)
    {
        Debug.Log(col.gameObject.name);
        if (col.gameObject.name == ("Car"))
        {
            ReklamCollider = true;
        }
        if (!ParkCollider.parkDurum)
        {
            ParkCollider.parkDurum = true;
            gameOverPanel.gameObject.SetActive(true);
            aracPanel.gameObject.SetActive(false);
            // parkDurum is raised and then cleared inside this block, so it is false again
            // afterwards.
            ParkCollider.parkDurum = false;
            AracKontrol.elFreniCekti = false;
            AracKontrol.elfreni = 1;
            AracKontrol.ileri = 0;
            AracKontrol.sol = 0;
        }
      
    }

}
