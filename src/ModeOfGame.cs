/*
 * Mode-selection buttons: each plays the click sound, fires the same hide trigger on BlackBG and
 * loads its scene by name half a second later. WaitForSecondsRealtime keeps the delay running even
 * when the time scale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ModeOfGame : MonoBehaviour {
    public Animator BlackBG;

	public void careerMode()
	{
        BlackBG.SetTrigger("Hide Mode Selection");
        SoundManager.instance.click.Play();
        StartCoroutine(GoToCareer());
    }
    IEnumerator GoToCareer()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        // LoadLevel finds the scene by this exact name, so it must be in the build.
        Application.LoadLevel("LevelSelection");
    }
	public void FreeMode()
	{
        BlackBG.SetTrigger("Hide Mode Selection");
        SoundManager.instance.click.Play();
        StartCoroutine(GoToFree());
    }
    IEnumerator GoToFree()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        Application.LoadLevel("Free Roam");
    }
	
	public void Back()
	{
        BlackBG.SetTrigger("Hide Mode Selection");
        SoundManager.instance.click.Play();
        StartCoroutine(GoToMenu());
	}
    IEnumerator GoToMenu()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        Application.LoadLevel("mainMenu");
    }
	
}
