/*
 * Drives the computer wizard's turn. DrawPhase draws a card when a deck exists and reports back
 * through drawed. DoActions is stepped by VisibleBoard's coroutine: it casts random hand cards,
 * then uses one random ability for each permanent with actions left. It yields after each action
 * so the actions play out with pauses, and finally raises pass to end the turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShittyAI
{
    public delegate void WizardAction();
    public Wizard wizard;
    public WizardAction drawed;
    public WizardAction pass;

    public void DrawPhase()
    {
        if(wizard.deck!=null)
            wizard.Draw(1);
        drawed();
    }

    public IEnumerable DoActions()
    {
        // Casts one card from a hand of two or fewer, otherwise two; for example, five cards gives
        // two casts.
        int ncards = wizard.hand.cards.Count <=2 ? 1 : 2;
        for (int k = 0; k < ncards; k++)
        {
            if(wizard.hand.cards.Count==0) break;
            int i = Random.Range(0,wizard.hand.cards.Count);
            wizard.Cast(wizard.hand.cards[i]);
            yield return null;
        }

        // The field is copied so that cards leaving it during an ability don't disturb the loop.
        var ps = new List<CardInPlay>(wizard.field.cards);
        int cardsPreAct = wizard.hand.cards.Count;

        foreach (Permanent p in ps)
        {
            if(p.actionsLeft==0||p.original.abilities.Length==0)
                continue;
            int i = Random.Range(0,p.original.abilities.Length);
            var ability = p.original.abilities[i];
            // Self and All abilities get the user itself as the target.
            if(ability.target==Target.Self || ability.target==Target.All)
            {
                wizard.UseAbility(p,ability,p);
            }
            else
            {
                List<Permanent> ts;
                // Helpful abilities aim at the AI's own field; harmful ones at the opponent's
                // field.
                if(ability.nature==Nature.Helpful)
                {
                    ts = ability.validTargets(wizard.field);
                }
                else
                {
                    ts = ability.validTargets(wizard.opponent.field);
                }

                if(ts.Count == 0)
                {
                    continue;
                }

                int j = Random.Range(0,ts.Count);
                wizard.UseAbility(p,ability,ts[j]);
            }

            yield return null;

        }
        pass();
    }

}
