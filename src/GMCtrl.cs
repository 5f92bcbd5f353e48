/*
 * Holds a tuning panel whose input fields edit the static ball mass and the X/Y force values, plus
 * the shared physic material's bounciness. Awake restores the defaults, and OnEnable copies the
 * current values into the fields.
 */
using UnityEngine;

using UnityEngine.UI;

public class GMCtrl : SceneCtrl {

	public PhysicMaterial PM;

	public static float Mass = 35;
	public static float 
		ForceX = 3.2f, 
		ForceY = 13;

	public InputField[] InputBtn;

	void Awake()
	{
		PM.bounciness = 0.6f;
		Mass = 35;
		ForceX = 3.2f;
		ForceY = 13;
	}

	void OnEnable()
	{
		InputBtn [0].text = Mass.ToString ();
		InputBtn [1].text = ForceX.ToString ();
		InputBtn [2].text = ForceY.ToString ();
		InputBtn [3].text = PM.bounciness.ToString ();
	}

	public void InputMass(string _s)
	{
		// float.Parse throws on text that isn't a number.
		Mass = float.Parse (_s);
	}

	public void InputForceX(string _s)
	{
		ForceX = float.Parse (_s);
	}
	public void InputForceY(string _s)
	{
		ForceY = float.Parse (_s);
	}
	public void InputBounce(string _s)
	{
		// Bounciness is clamped to 0–1 and the clamped text is written back to the field before it
		// is parsed into the material.
		InputBtn [3].text = Mathf.Clamp (float.Parse (_s), 0, 1).ToString ();
		PM.bounciness = float.Parse (InputBtn [3].text);
	}
}
