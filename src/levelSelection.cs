/*
 * Drives the level-select screen. Every frame it shows the buttons for levels 2 to 10 as locked or
 * unlocked from the LevelNN flags that GameplayManager.MissionComplete writes, where LevelN set to
 * 1 opens level N+1. Each level button repeats that check, then plays the BlackBG hide animation
 * and loads the scene after 0.5 s of real time, or shows errorText for 3.5 s when the level is
 * locked. The menu and garage buttons use the same animate-then-load steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class levelSelection : MonoBehaviour
{
    /// <summary>
    /// Image buttons for levels 2 to 10; level 1 has none because it is never locked. errorText is
    /// the message shown on a locked click.
    /// </summary>
    public GameObject
        level02L,
        level03L,
        level04L,
        level05L,
        level06L,
        level07L,
        level08L,
        level09L,
        level10L,

        errorText;
    /// <summary>
    /// One locked and one unlocked sprite per gated level, swapped in by Update.
    /// </summary>
    public Sprite
        level02Locked,
        level03Locked,
        level04Locked,
        level05Locked,
        level06Locked,
        level07Locked,
        level08Locked,
        level09Locked,
        level10Locked,

        level02UnLocked,
        level03UnLocked,
        level04UnLocked,
        level05UnLocked,
        level06UnLocked,
        level07UnLocked,
        level08UnLocked,
        level09UnLocked,
        level10UnLocked;
    /// <summary>
    /// Receives the Hide Level Selection trigger before every scene change.
    /// </summary>
    public Animator BlackBG;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Re-checked every frame, so icons follow the saved flags without a refresh; a missing key
        // reads 0 and shows the level locked.
        if (PlayerPrefs.GetInt("Level01") == 1)
        {
            level02L.GetComponent<Image>().sprite = level02UnLocked;
        }
        else
        {
            // Any value other than 1 shows the locked sprite.
            level02L.GetComponent<Image>().sprite = level02Locked;
        }
        if (PlayerPrefs.GetInt("Level02") == 1)
        {
            level03L.GetComponent<Image>().sprite = level03UnLocked;
        }
        else
        {
            level03L.GetComponent<Image>().sprite = level03Locked;
        }

        if (PlayerPrefs.GetInt("Level03") == 1)
        {
            level04L.GetComponent<Image>().sprite = level04UnLocked;
        }
        else
        {
            level04L.GetComponent<Image>().sprite = level04Locked;
        }

        if (PlayerPrefs.GetInt("Level04") == 1)
        {
            level05L.GetComponent<Image>().sprite = level05UnLocked;
        }
        else
        {
            level05L.GetComponent<Image>().sprite = level05Locked;
        }

        if (PlayerPrefs.GetInt("Level05") == 1)
        {
            level06L.GetComponent<Image>().sprite = level06UnLocked;
        }
        else
        {
            level06L.GetComponent<Image>().sprite = level06Locked;
        }

        if (PlayerPrefs.GetInt("Level06") == 1)
        {
            level07L.GetComponent<Image>().sprite = level07UnLocked;
        }
        else
        {
            level07L.GetComponent<Image>().sprite = level07Locked;
        }

        if (PlayerPrefs.GetInt("Level07") == 1)
        {
            level08L.GetComponent<Image>().sprite = level08UnLocked;
        }
        else
        {
            level08L.GetComponent<Image>().sprite = level08Locked;
        }

        if (PlayerPrefs.GetInt("Level08") == 1)
        {
            level09L.GetComponent<Image>().sprite = level09UnLocked;
        }
        else
        {
            level09L.GetComponent<Image>().sprite = level09Locked;
        }

        // Level09 unlocks the tenth and last button.
        if (PlayerPrefs.GetInt("Level09") == 1)
        {
            level10L.GetComponent<Image>().sprite = level10UnLocked;
        }
        else
        {
            level10L.GetComponent<Image>().sprite = level10Locked;
        }
    }

    /// <summary>
    /// Level 1 needs no flag, so it always loads.
    /// </summary>
    public void Level01()
    {
        BlackBG.SetTrigger("Hide Level Selection");
        SoundManager.instance.click.Play();
        StartCoroutine(Start1());
    }
    IEnumerator Start1()
    {
        // The real-time wait lets the hide animation play and still runs out if timeScale is 0.
        yield return new WaitForSecondsRealtime(.5f);
        Application.LoadLevel("01");
    }

    public void Level02()
    {
        // Level 2 opens only after level 1 was completed; each later LevelN method checks the flag
        // of the level before it the same way.
        if (PlayerPrefs.GetInt("Level01") == 1)
        {
            BlackBG.SetTrigger("Hide Level Selection");
            SoundManager.instance.click.Play();
            StartCoroutine(Start2());
        }
        else
        {
            // Clicking a locked level again starts another disabler; the first to finish hides the
            // text.
            errorText.SetActive(true);
            StartCoroutine(ErrorTextDisabler());
        }
    }
    IEnumerator Start2()
    {
        yield return new WaitForSecondsRealtime(.5f);
        // Scene names 01 to 10 match the names MissionComplete checks when setting the LevelNN
        // flags.
        Application.LoadLevel("02");
    }

    public void Level03()
    {
        if (PlayerPrefs.GetInt("Level02") == 1)
        {
            BlackBG.SetTrigger("Hide Level Selection");
            SoundManager.instance.click.Play();
            StartCoroutine(Start3());
        }
        else
        {
            errorText.SetActive(true);
            StartCoroutine(ErrorTextDisabler());
        }
    }
    IEnumerator Start3()
    {
        yield return new WaitForSecondsRealtime(.5f);
        Application.LoadLevel("03");
    }

    public void Level04()
    {
        if (PlayerPrefs.GetInt("Level03") == 1)
        {
            BlackBG.SetTrigger("Hide Level Selection");
            SoundManager.instance.click.Play();
            StartCoroutine(Start4());
        }
        else
        {
            errorText.SetActive(true);
            StartCoroutine(ErrorTextDisabler());
        }
    }
    IEnumerator Start4()
    {
        yield return new WaitForSecondsRealtime(.5f);
        Application.LoadLevel("04");
    }

    public void Level05()
    {
        if (PlayerPrefs.GetInt("Level04") == 1)
        {
            BlackBG.SetTrigger("Hide Level Selection");
            SoundManager.instance.click.Play();
            StartCoroutine(Start5());
        }
        else
        {
            errorText.SetActive(true);
            StartCoroutine(ErrorTextDisabler());
        }
    }
    IEnumerator Start5()
    {
        yield return new WaitForSecondsRealtime(.5f);
        Application.LoadLevel("05");
    }

    public void Level06()
    {
        if (PlayerPrefs.GetInt("Level05") == 1)
        {
            BlackBG.SetTrigger("Hide Level Selection");
            SoundManager.instance.click.Play();
            StartCoroutine(Start6());
        }
        else
        {
            errorText.SetActive(true);
            StartCoroutine(ErrorTextDisabler());
        }
    }
    IEnumerator Start6()
    {
        yield return new WaitForSecondsRealtime(.5f);
        Application.LoadLevel("06");
    }

    public void Level07()
    {
        if (PlayerPrefs.GetInt("Level06") == 1)
        {
            BlackBG.SetTrigger("Hide Level Selection");
            SoundManager.instance.click.Play();
            StartCoroutine(Start7());
        }
        else
        {
            errorText.SetActive(true);
            StartCoroutine(ErrorTextDisabler());
        }
    }
    IEnumerator Start7()
    {
        yield return new WaitForSecondsRealtime(.5f);
        Application.LoadLevel("07");
    }

    public void Level08()
    {
        if (PlayerPrefs.GetInt("Level07") == 1)
        {
            BlackBG.SetTrigger("Hide Level Selection");
            SoundManager.instance.click.Play();
            StartCoroutine(Start8());
        }
        else
        {
            errorText.SetActive(true);
            StartCoroutine(ErrorTextDisabler());
        }
    }
    IEnumerator Start8()
    {
        yield return new WaitForSecondsRealtime(.5f);
        Application.LoadLevel("08");
    }

    public void Level09()
    {
        if (PlayerPrefs.GetInt("Level08") == 1)
        {
            BlackBG.SetTrigger("Hide Level Selection");
            SoundManager.instance.click.Play();
            StartCoroutine(Start9());
        }
        else
        {
            errorText.SetActive(true);
            StartCoroutine(ErrorTextDisabler());
        }
    }
    IEnumerator Start9()
    {
        yield return new WaitForSecondsRealtime(.5f);
        Application.LoadLevel("09");
    }

    public void Level10()
    {
        // Level 10 is the last gate, opened once level 9 sets Level09.
        if (PlayerPrefs.GetInt("Level09") == 1)
        {
            BlackBG.SetTrigger("Hide Level Selection");
            SoundManager.instance.click.Play();
            StartCoroutine(Start10());
        }
        else
        {
            errorText.SetActive(true);
            StartCoroutine(ErrorTextDisabler());
        }
    }
    IEnumerator Start10()
    {
        // Loads scene 10, the last level MissionComplete flags.
        yield return new WaitForSecondsRealtime(.5f);
        Application.LoadLevel("10");
    }

    /// <summary>
    /// Does nothing when called.
    /// </summary>
    public void Back()
    {

    }

    /// <summary>
    /// Returns to the main menu with the same animate-then-load steps as a level button.
    /// </summary>
    public void MenuMain()
    {
        BlackBG.SetTrigger("Hide Level Selection");
        SoundManager.instance.click.Play();
        StartCoroutine(GoBackToMenu());
    }

    IEnumerator GoBackToMenu()
    {
        yield return new WaitForSecondsRealtime(.5f);
        // Loads by scene name through SceneManager rather than Application.LoadLevel.
        SceneManager.LoadScene("mainMenu");
    }

    /// <summary>
    /// Opens the CarSelection scene after the same 0.5 s hide animation.
    /// </summary>
    public void GoToGarage()
    {
        BlackBG.SetTrigger("Hide Level Selection");
        SoundManager.instance.click.Play();
        StartCoroutine(GoToGarageI());
    }
    IEnumerator GoToGarageI()
    {
        yield return new WaitForSecondsRealtime(.5f);
        SceneManager.LoadScene("CarSelection");
    }

    IEnumerator ErrorTextDisabler()
    {
        // A scaled-time wait, unlike the real-time waits before loading, so it would stall while
        // timeScale is 0.
        yield return new WaitForSeconds(3.5f);
        errorText.SetActive(false);
    }
}
