using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

//This class represents an ability button on a CardSprite's face.
//You drag from it to make it LAUNCH an ABILITY
// ABILITIES HAVE TARGETS, EFFECTS, AND SOURCES.
public class AbilityButton : MonoBehaviour, IPointerDownHandler
{
    public Permanent perm;
    public CardSprite sprite;
    public int abilityIndex;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void OnPointerDown(PointerEventData ped)
    {
        Debug.Log("you pressed the it! prepare to die");
        // abilityIndex must be within the original card's abilities.
        CardAbility ability = perm.original.abilities[abilityIndex];




        //There are 4 kinds of abilities:
        // 1) NO TARGET
        // 2) YOURSELF TARGET
        // 3) SINGLE TARGET
        // 4) MULTI TARGET - NOT ALLOWED
        if(ability.target == Target.None || ability.target == Target.Self)// it has no target
        {
            // Untargeted and self abilities fire chosen straight away. Targeted ones only enter
            // targeting and wait.
            sprite.Target(this);
            sprite.chosen.Invoke(sprite.card);

            

            //It activates instantly
        }
        else// it has a target! so target
        {
            sprite.Target(this);
        }
    }
}
