/*
 * After its first contact with a ground, Bridge or Roads collider, raises game_gui.coinAchive once
 * and destroys its object 0.2 s later.
 */
using UnityEngine;

public class Wood_Collosion : MonoBehaviour {

    private bool isCollide;
    void OnCollisionEnter(Collision collision)
    {

        foreach (var contact in collision.contacts)
        {
            if (contact.otherCollider.tag.Equals("ground")|| contact.otherCollider.tag.Equals("Bridge") || contact.otherCollider.tag.Equals("Roads"))
            {
                // Several contacts, or further collisions during the 0.2 s wait, count only once.
                if (!isCollide)
                {
                    isCollide = true;
                    Invoke("wait", 0.2f);
                   
                    game_gui.coinAchive++;
                }



            }
        }
    }
    void wait()
    {
        Destroy(gameObject);
    }
  
}
