/*
 * Holds static input and platform flags shared by the joystick and quality scripts, filled once
 * per run by the first Awake to execute. Awake applies the platform choice and the desktop
 * highlight setting. NajdiJoysticky then scans the connected controllers and sets
 * klavesoveOvladani from what it finds.
 */
using System;
using UnityEngine;

public class KonfigurujJoystickyNastaveni : MonoBehaviour {

	public enum DebugVynuceni
	{
		Vypnuto = 0,
		VynutGamepad = 1,
		VynutDotyk = 2
	}
	
	// nema vliv na Debug
	public enum Platforma
	{
		Vypnuto = 0,
		AndroidTV = 1
	}

	[Header("Debug")]
	public DebugVynuceni debugVynuceni;

	[Header("Nastaveni")]
	public Platforma platforma;
    public bool vypniHighlightProDesktop = false;
    public static bool _vypniHighlightProDesktop;

	public static bool _androidTV = false;

	/// <summary>
	/// Returns false in every case, so each desktop branch that reads it takes its other path.
	/// </summary>
	public static bool MamDesktop()
	{
		return false;
	}

    public static bool gamepad = false;
    public static bool shield = false;

	public static bool MamOvladac()
	{
		if(gamepad || shield)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

    public static bool klavesoveOvladani = false;

    public static bool MamKlavesoveOvladani()
    {
        if (klavesoveOvladani)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool dotykoveOvladani = false;

    public static bool MamDotykoveOvladani()
    {
        if (dotykoveOvladani)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


	public static bool init = false;

	void Awake()
	{
		// The static init flag keeps a later instance, such as one in another scene, from
		// repeating setup, while the static values carry over.
		if(!init)
		{
			init = true;

			switch (platforma)
			{
				case Platforma.AndroidTV:
					_androidTV = true;
					gamepad = true;
					Debug.Log("<color=green>Android TV aktivovan, gamepad je vynuceny</color>");
					break;
			}

            // desktop
            _vypniHighlightProDesktop = vypniHighlightProDesktop;
            // Because MamDesktop returns false, this block always leaves _vypniHighlightProDesktop
            // false, even when the inspector box is ticked.
            if(_vypniHighlightProDesktop)
            {
                if (MamDesktop())
                {
                    _vypniHighlightProDesktop = true;
                }else
                {
                    _vypniHighlightProDesktop = false;
                }
            }

            NajdiJoysticky();
		
		}
	}

    /// <summary>
    /// A name containing "NVIDIA" marks a Shield, any other non-empty name marks a generic gamepad,
    /// and empty names are skipped. These flags are only ever set to true here, so a controller
    /// seen once stays counted.
    /// </summary>
    public static void NajdiJoysticky()
    {
        string[] joysticky = Input.GetJoystickNames();
        foreach (string joy in joysticky)
        {
            if (joy.Contains("NVIDIA"))
            {
                shield = true;
                print("nVidia Shield nalezen");
            }
            else if (joy.Length > 0)
            {
                gamepad = true;
                print("Obecny joystick nalezen: " + joy);
            }
        }

        if (MamOvladac())
        {
            klavesoveOvladani = true;
        }else
        {
            klavesoveOvladani = false;
        }
    }
}
