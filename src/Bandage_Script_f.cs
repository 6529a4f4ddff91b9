/*
 * Drives a seven-step bandaging sequence in which each instance handles one step, chosen by its
 * msg value. A collision on it plays that step's roll animation, moves the highlight to the next
 * indicator and enables the collider of the following roll, which chains the steps together.
 * During a step the shared bandage_icon is hidden, and a timed coroutine restores it while another
 * deactivates the finished roll. A static counter shared by all instances tracks handled steps. On
 * the seventh it plays a completion sound and particles and loads the scene selection scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bandage_Script_f : MonoBehaviour
{
    public GameObject bandage_icon;

    /// <summary>
    /// Selects the step this instance runs; only "1" through "7" do anything beyond the collision
    /// sound.
    /// </summary>
    public string msg;
    /// <summary>
    /// The seven rolls in step order: step n animates roll n-1 and enables roll n's collider, so
    /// msg "3" animates bandage_roll2 and arms bandage_roll3.
    /// </summary>
    public GameObject bandage_roll;
    public GameObject bandage_roll1;
    public GameObject bandage_roll2;
    public GameObject bandage_roll3;
    public GameObject bandage_roll4;
    public GameObject bandage_roll5;
    public GameObject bandage_roll6;

    /// <summary>
    /// Static, so every instance shares one step total. It is reset when the scene starts and when
    /// it reaches 7.
    /// </summary>
    static float count = 0;

    void Start()
    {
        count = 0;
    }
    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // The sound plays on every collision, even when msg matches no step.
        ProjectManager.PlaySound(SoundName.bandage, false, 0);
        if (msg == "1")
        {
            bandage_roll.GetComponent<Animator>().enabled = true;
            bandage_roll.GetComponent<SpriteRenderer>().enabled = true;
            // Step 1 switches off the unnumbered "andicator". Find looks these indicators up by
            // name on each hit, so they must be active in the scene for it to return them.
            GameObject.Find("andicator").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("andicator1").GetComponent<SpriteRenderer>().enabled = true;
            bandage_roll1.GetComponent<BoxCollider2D>().enabled = true;
            // Hiding the icon's sprite and collider blocks further hits until delay restores them
            // 1.5 seconds later.
            bandage_icon.GetComponent<SpriteRenderer>().enabled = false;
            bandage_icon.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(delay());
            StartCoroutine(delay1());
            // Each handled collision adds one, so a repeated hit on the same step also counts
            // toward the total of 7.
            count = count + 1;
        }
        if (msg == "2")
        {
            bandage_roll1.GetComponent<Animator>().enabled = true;
            bandage_roll1.GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("andicator1").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("andicator2").GetComponent<SpriteRenderer>().enabled = true;
            bandage_roll2.GetComponent<BoxCollider2D>().enabled = true;
            bandage_icon.GetComponent<SpriteRenderer>().enabled = false;
            bandage_icon.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(delay());
            StartCoroutine(delay2());
            count = count + 1;
        }
        if (msg == "3")
        {
            bandage_roll2.GetComponent<Animator>().enabled = true;
            bandage_roll2.GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("andicator2").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("andicator3").GetComponent<SpriteRenderer>().enabled = true;
            bandage_roll3.GetComponent<BoxCollider2D>().enabled = true;
            bandage_icon.GetComponent<SpriteRenderer>().enabled = false;
            bandage_icon.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(delay());
            StartCoroutine(delay3());
            count = count + 1;
        }
        if (msg == "4")
        {
            bandage_roll3.GetComponent<Animator>().enabled = true;
            bandage_roll3.GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("andicator3").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("andicator4").GetComponent<SpriteRenderer>().enabled = true;
            bandage_roll4.GetComponent<BoxCollider2D>().enabled = true;
            bandage_icon.GetComponent<SpriteRenderer>().enabled = false;
            bandage_icon.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(delay());
            StartCoroutine(delay4());
            count = count + 1;
        }
        if (msg == "5")
        {
            bandage_roll4.GetComponent<Animator>().enabled = true;
            bandage_roll4.GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("andicator4").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("andicator5").GetComponent<SpriteRenderer>().enabled = true;
            bandage_roll5.GetComponent<BoxCollider2D>().enabled = true;
            bandage_icon.GetComponent<SpriteRenderer>().enabled = false;
            bandage_icon.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(delay());
            StartCoroutine(delay5());
            count = count + 1;
        }
        if (msg == "6")
        {



            bandage_roll5.GetComponent<Animator>().enabled = true;
            bandage_roll5.GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("andicator5").GetComponent<SpriteRenderer>().enabled = false;
            GameObject.Find("andicator6").GetComponent<SpriteRenderer>().enabled = true;
            bandage_roll6.GetComponent<BoxCollider2D>().enabled = true;
            bandage_icon.GetComponent<SpriteRenderer>().enabled = false;
            bandage_icon.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(delay());
            StartCoroutine(delay6());

            count = count + 1;
        }
        // The last step turns off andicator6 without lighting another indicator, and it enables no
        // further collider.
        if (msg == "7")
        {
            bandage_roll6.GetComponent<Animator>().enabled = true;
            bandage_roll6.GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("andicator6").GetComponent<SpriteRenderer>().enabled = false;
            bandage_icon.GetComponent<SpriteRenderer>().enabled = false;
            bandage_icon.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(delay());
            StartCoroutine(delay7());
            count = count + 1;
        }
        // Because count is static, the instance whose collision makes the seventh increment is the
        // one that runs the completion.
        if (count == 7)
        {
            Debug.Log("WaitAndLoadScenePlayCompletionParticle");
            bandage_icon.SetActive(false);
            // Two loads of SceneSelection are requested: the coroutine's after 1 second and this
            // Invoke after 2 seconds.
            Invoke("LoadAfterTime", 2f);
            StartCoroutine(WaitAndLoadScenePlayCompletionParticle(3, "SceneSelection"));
            // Resetting count here lets a later run start again from zero.
            count = 0;

        }
    }

    void LoadAfterTime()
    {
        SceneLoader.LoadScene("SceneSelection");
    }

    /// <summary>
    /// Plays the achievement sound and the ending celebration particles at once, then loads the
    /// named scene after a fixed one-second wait.
    /// </summary>
    IEnumerator WaitAndLoadScenePlayCompletionParticle(float waitTime, string nameOfScene)
    {
        ProjectManager.PlaySound(SoundName.acheivement, false, 0);
        ProjectManager.playparticles(Particle_name.Ending_celebrations);
        yield return new WaitForSeconds(1f);
        SceneLoader.LoadScene(nameOfScene);
    }



    /// <summary>
    /// After 1.5 seconds, plays the tool particle at the fixed world position (0.45, -8.45) and
    /// re-enables the icon so the next step can be triggered.
    /// </summary>
    IEnumerator delay()
    {
        yield return new WaitForSeconds(1.5f);
        ProjectManager.play_at_pos(Particle_name.Tools_Particle, new Vector2(0.45f, -8.45f));
        bandage_icon.GetComponent<SpriteRenderer>().enabled = true;
        bandage_icon.GetComponent<BoxCollider2D>().enabled = true;
    }
    /// <summary>
    /// delay1 through delay7 each deactivate the roll animated by the matching step after the same
    /// 1.5 seconds, so the roll disappears as the icon returns.
    /// </summary>
    IEnumerator delay1()
    {
        yield return new WaitForSeconds(1.5f);
        bandage_roll.SetActive(false);
    }
    IEnumerator delay2()
    {
        yield return new WaitForSeconds(1.5f);
        bandage_roll1.SetActive(false);
    }
    IEnumerator delay3()
    {
        yield return new WaitForSeconds(1.5f);
        bandage_roll2.SetActive(false);
    }
    IEnumerator delay4()
    {
        yield return new WaitForSeconds(1.5f);
        bandage_roll3.SetActive(false);
    }

    IEnumerator delay5()
    {
        yield return new WaitForSeconds(1.5f);
        bandage_roll4.SetActive(false);
    }
    IEnumerator delay6()
    {
        yield return new WaitForSeconds(1.5f);
        bandage_roll5.SetActive(false);
    }
    IEnumerator delay7()
    {
        yield return new WaitForSeconds(1.5f);
        bandage_roll6.SetActive(false);
    }
}
