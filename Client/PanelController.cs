/*
 * Makes a Farseer body act as a wall: collisions are accepted, and on separation any hero involved
 * gets its touch flag cleared. The body's UserData is set to this controller so other handlers can
 * recognise it. PanelNetController has no members.
 */
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using UnityEngine;
using UnityEngine.UI;

public class PanelNetController : MonoBehaviour {
    
}

public class PanelController : MonoBehaviour
{
    public FSBodyComponent Body;

    void Start()
    {
        Body = GetComponent<FSBodyComponent>();
        Body.PhysicsBody.OnCollision += OnFSCollision;
        Body.PhysicsBody.OnSeparation += OnFSSeperate;

        // Lets collision handlers on other bodies tell they touched a panel.
        Body.PhysicsBody.UserData = this;
    }

    private bool OnFSCollision(Fixture a, Fixture b, Contact cont)
    {
        // Returning true lets Farseer keep the contact, so the wall stays solid.
        return true;
    }

    private void OnFSSeperate(Fixture a, Fixture b)
    {
        // Whichever fixture's UserData is a HeroController is taken as the hero side. Another wall or null
        // simply returns.
        HeroController heroController;
        if (!(a.Body.UserData is HeroController))
        {
            heroController = b.Body.UserData as HeroController;
        }
        else
        {
            heroController = a.Body.UserData as HeroController;
        }
        if (heroController == null) return;
        // Leaving the wall means the hero is no longer touching it.
        heroController.CollisonFlag = TouchFlag.None;
    }

}
