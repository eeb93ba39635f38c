/*
 * Closes the rules screen when escape is pressed. It plays the button's pressed animation and the
 * back sound, then triggers the rules exit animation after 0.15 seconds. It also restores
 * whichever screen opened the rules. Each restore step finds its screen by GameObject name and
 * does nothing if that screen is absent, so the same component works over both the options screen
 * and the game screen.
 */
using UnityEngine;
using System.Collections;

public class EscapeBackButton_Rules : MonoBehaviour {
    /*
	 * VARIABLES
	 */
    public Animator animator_button;
    public Animator animator_rules;

    public AudioSource au_backButton;

    void Update()
    {
		if (Input.GetKeyDown("escape"))
        {
            // The coroutine's first part runs at once, so the sound and the game-screen restore
            // happen this frame; only the exit trigger waits 0.15 seconds.
            animator_button.SetTrigger("pressed");
            StartCoroutine(ExitRules());

            ExitRulesFromOptions();
            ExitRulesFromGame();
        }
    }

    IEnumerator ExitRules()
    {
        ExitRulesFromGame();

        au_backButton.Play();
        yield return new WaitForSeconds(0.15f);
        animator_rules.SetTrigger("exit");
    }

    public void ExitRulesFromOptions()
    {
        // The options screen is marked active again, and 0.15 seconds later its Animator receives
        // the colors_hide trigger.
        GameObject optionsScreen = GameObject.Find("Panel_Options");
        if (optionsScreen != null)
        {
            OptionsController optionsController = optionsScreen.GetComponent<OptionsController>();
            if (optionsController != null)
            {
                optionsController.SetOptionsScreenActive(true);
            }

            StartCoroutine(SpawnOptionsScreen(optionsScreen.GetComponent<Animator>()));
        }
        
    }

    IEnumerator SpawnOptionsScreen(Animator optionsAnimator)
    {
        yield return new WaitForSeconds(0.15f);
        optionsAnimator.SetTrigger("colors_hide");
    }

    public void ExitRulesFromGame()
    {
        GameObject toolbarScreen = GameObject.Find("Panel - toolbar");
        if (toolbarScreen != null)
        {
            ButtonQuitGame buttonQuitGameScript = toolbarScreen.GetComponent<ButtonQuitGame>();
            if (buttonQuitGameScript != null)
            {
                buttonQuitGameScript.SetAllowEscapeKey(true);
            }

            // Rules BG is destroyed only when the game toolbar is present, and only after the 0.15
            // second wait in KillRulesBG.
            GameObject rulesBG_toKill = GameObject.Find("Rules BG");
            if (rulesBG_toKill != null)
            {
                StartCoroutine(KillRulesBG(rulesBG_toKill));
            }
        }

        // Re-enables letter input on the GameController's LetterBankController.
        GameObject gameController = GameObject.Find("GameController");
        if (gameController != null)
        {
            LetterBankController letterBankController = gameController.GetComponent<LetterBankController>();
            if (letterBankController != null)
            {
                letterBankController.EnableKeyboard(true);
            }
        }
    }

    IEnumerator KillRulesBG(GameObject rulesBG)
    {
        //delay to allow OptionsController to update
        yield return new WaitForSeconds(0.15f);
        Destroy(rulesBG);
    }
}
