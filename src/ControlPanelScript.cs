/*
 * Lets the player pick one of four control layouts with arrow buttons, saving the choice under the
 * "Control" preference. Start captures four slot positions from the initial layout, and
 * ChangeImagePosByModes moves the aileron, elevator, throttle and rudder images into those slots
 * while setting MissionController.controlMode. Each arrow press runs a short slide animation that
 * briefly unpauses time.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ControlPanelScript : MonoBehaviour {

	public RectTransform Aileron; public RectTransform Elevator; public RectTransform Trote; public RectTransform Rudder;
	private Vector3 RightSide; private Vector3 RightTop; private Vector3 LeftTop; private Vector3 LeftSide;

	public GameObject rightArrow; 
	public GameObject leftArrow;

	public GameObject ControlBG;

	public Text numberMode;


    //0 é Control 1, 1é Control 2, 2 é Control 3, 3 é Control 4
    private Button leftbutton;
	private Button rightbutton;
	public int Modes;

    // Use this for initialization
    void Start () {
         // Slots come from where the images sit at startup, so every layout is a rearrangement of
         // this first one.
         RightSide = Aileron.position;
         RightTop = Elevator.position;
         LeftTop = Trote.position;
         LeftSide = Rudder.position;

        leftbutton = leftArrow.GetComponent<Button>();
        rightbutton = rightArrow.GetComponent<Button>();

        // A missing key reads as 0, the first layout; the label shows it one-based.
        Modes = PlayerPrefs.GetInt("Control");

        numberMode.text = (Modes + 1).ToString ();
        ChangeImagePosByModes();
        if (Modes == 0) {
            leftArrow.SetActive(false);
        }
        if (Modes == 3)
        {
            rightArrow.SetActive(false);
        }
    }

    public void RightArrow()
    {
        // Modes stays within 0..3; a press at an end changes nothing but still hides that arrow
        // and saves.
        if (Modes < 3)
        {
            Modes++;

            leftArrow.SetActive(true);
            StartCoroutine(RightAnim());
        }
        if (Modes == 3)
        {
            rightArrow.SetActive(false);
        }

        PlayerPrefs.SetInt("Control", Modes);

        PlayerPrefs.Save();
    }

    public void LeftArrow()
    {
        if (Modes > 0 )
        {

            Modes--;

            rightArrow.SetActive(true);
            StartCoroutine(LeftAnim());
        }
        if (Modes == 0)
        {
            leftArrow.SetActive(false);
        }

        PlayerPrefs.SetInt("Control", Modes);

        PlayerPrefs.Save();
    }



    IEnumerator LeftAnim()
    {
        ChangeImagePosByModes();

        // Both arrows are disabled for the 0.6 seconds of animation, so no second press starts an
        // overlapping coroutine.
        leftbutton.enabled = false;
		rightbutton.enabled = false;

        // WaitForSeconds runs on scaled time, so the scale is set to 1 here and back to 0 at the
        // end.
        Time.timeScale = 1f;
        iTween.MoveTo(ControlBG, iTween.Hash("x", -20f, "time", 0.3f, "easeType", iTween.EaseType.spring));
        yield return new WaitForSeconds(0.3f);
        // The images already moved at the start; the number changes halfway, while the panel is
        // offset.
        numberMode.text = (Modes + 1).ToString();

        iTween.MoveTo(ControlBG, iTween.Hash("x", 0f, "time", 0.3f, "easeType", iTween.EaseType.spring));
        yield return new WaitForSeconds(0.3f);
        leftbutton.enabled = true;
        rightbutton.enabled = true;

        Time.timeScale = 0f;

    }

    IEnumerator RightAnim()
    {
        ChangeImagePosByModes();

        leftbutton.enabled = false;
        rightbutton.enabled = false;


        Time.timeScale = 1f;
        iTween.MoveTo(ControlBG, iTween.Hash("x", 20f, "time", 0.3f, "easeType", iTween.EaseType.spring));
        yield return new WaitForSeconds(0.3f);
       numberMode.text = (Modes + 1).ToString();

        iTween.MoveTo(ControlBG, iTween.Hash("x", 0f, "time", 0.3f, "easeType", iTween.EaseType.spring));
        yield return new WaitForSeconds(0.3f);
        leftbutton.enabled = true;
        rightbutton.enabled = true;

        Time.timeScale = 0f;
    }

    /// <summary>
    /// Mode 1 puts throttle in the LeftTop slot, elevator in RightTop, rudder in LeftSide and
    /// aileron in RightSide; mode 0 swaps throttle and elevator, mode 3 swaps rudder and aileron,
    /// and mode 2 swaps both pairs. Any other value changes nothing.
    /// </summary>
    public void ChangeImagePosByModes(){
        if (Modes == 0) {
        	


	        	MissionController.controlMode = MissionController.ControlMode.MirrorDefaultVariation;
			Aileron.position = RightSide;
			Elevator.position = LeftTop;
			Trote.position = RightTop;
	        	Rudder.position = LeftSide;
        } 
        else if (Modes == 1) {
	        
	        	MissionController.controlMode = MissionController.ControlMode.DefaultMode;
	        	Rudder.position = LeftSide;
			Elevator.position = RightTop;
			Trote.position = LeftTop;
	        	Aileron.position = RightSide;
             
        } 
        else if (Modes == 2) {
	        
	        	MissionController.controlMode = MissionController.ControlMode.MirrorDefault;
	        	Rudder.position = RightSide;
			Trote.position = RightTop;
			Elevator.position = LeftTop;
	        	Aileron.position = LeftSide;
           
        }
        else if (Modes == 3) {
	        	MissionController.controlMode = MissionController.ControlMode.DefaultVariation;
	        	Aileron.position = LeftSide;
			Trote.position = LeftTop;
			Elevator.position = RightTop;
	        	Rudder.position = RightSide;
        }
    }

}
