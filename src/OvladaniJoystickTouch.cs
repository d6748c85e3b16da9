/*
 * Turns touch input into a joystick value, vysledekJoysticku, whose length is at most 1. The stick
 * can be static, centred on a fixed base, or dynamic, centred where the finger lands. Each Update
 * first checks whether a touch began in the allowed area, then tracks one finger's began, moved
 * and ended phases, and finally eases the output and the handle graphic toward the target or back
 * to centre. Axis locks and both easing speeds are read from the required OvladaniJoystick
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(OvladaniJoystick))]
public class OvladaniJoystickTouch : MonoBehaviour
{
    [Header("Typ touch joysticku")]
    public TypJoysticku joystickTouch;
    public enum TypJoysticku { Dynamicky, Staticky, Tapaci }

    [Header("Rozsah")]
    public RozsahTyp rozsahTyp;
    public enum RozsahTyp { Pixely, Procenta }
    public float rozsahJoysticku = 100;
    /// <summary>
    /// Pixel radius used to clamp and normalise the drag; it is set in Start.
    /// </summary>
    private float rozsahJoystickuPrepocteny;

    [Header("Omezeni oblasti")]
    [Tooltip("uGUI - Joystick funguje jenom v oblasti uGUI prvku (Text - nic nezere), musim na nem pouzit InitializePotentialDrag() v PointerEnter Triggeru" +
        "\n\nProcentualne - procenta obrazu z leva")]
    public bool omezJoystick;
    public TypOmezeniJoysticku typOmezeniJoysticku;
    public enum TypOmezeniJoysticku { Procentualne, uGUI }
    [Tooltip("Pouze u omezeni procentualne")]
    [Range(0, 100)]
    public float procentaObrazu = 70;
    float procentaObrazuPrepoctene;

    [Header("Zmizeni dynamickeho")]
    public ZmizeniJoysticku zmizeniJoysticku;
    public enum ZmizeniJoysticku { Okamzite, Alfa }
    [Range(0, 2)]
    public float casAlfa = 0.5f;

    [Header("Komponenty")]
    public RectTransform joystickStatickyPodklad;
    public RectTransform joystickDynamickyZacatek;
    public RectTransform joystickPacka;

    [Header("Vysledek")]
    [Tooltip("Bude se packa posouvat k vysledku postupne?")]
    public bool vysledekAnimujPacku;
    [Tooltip("Nacitam pak od jinud [-1..1], pouze pro cteni")]
    [Space(10)]
    public Vector2 vysledekJoysticku;
    private Vector2 hledanyVysledekJoysticku;

    RawImage joystickDynamickyZacatekImage;
    RawImage joystickPackaImage;
    CanvasRenderer joystickDynamickyZacatekCR;
    CanvasRenderer joystickPackaCR;

    /// <summary>
    /// -1 means no finger has been tracked yet. After a release it keeps the old id.
    /// </summary>
    private int fingerId = -1;
    /// <summary>
    /// True while a finger is tracked. Later Began touches then neither move the dynamic origin nor
    /// replace fingerId.
    /// </summary>
    private bool touchBeganInit;

    /// <summary>
    /// nastavJoystick makes the output follow the target. vratJoystick makes it ease back to zero.
    /// </summary>
    private bool nastavJoystick;
    private bool vratJoystick;

    private Vector2 zacatekDoteku, soucasnyDotek;

    /// <summary>
    /// Gate for touch handling when omezJoystick is set. It is set by the area check or by
    /// InitializePotentialDrag and cleared when the tracked finger is released.
    /// </summary>
    private bool jsemVoblastiJoysticku;

    private float sirkaObrazu;

    private OvladaniJoystick ovladaniJoystick;

    /// <summary>
    /// Meant to be called from a pointer-enter trigger on a uGUI element, so touches over that
    /// element reach TouchOvladani.
    /// </summary>
    public void InitializePotentialDrag()
    {
        jsemVoblastiJoysticku = true;
    }

    void Start()
    {
        ovladaniJoystick = GetComponent<OvladaniJoystick>();

        // The screen width is read only once here.
        sirkaObrazu = Screen.width;
        procentaObrazuPrepoctene = procentaObrazu * 0.01f;

        if (joystickTouch == TypJoysticku.Staticky)
        {
            if (joystickStatickyPodklad == null)
            {
                Debug.Log("<color=red>Pro staticky joystick je potreba podklad</color>");
                return;
            }
            // In static mode the origin is the base's position, so drags are measured from the
            // base centre.
            zacatekDoteku = new Vector2(joystickStatickyPodklad.position.x, joystickStatickyPodklad.position.y);
            if (joystickPacka != null)
            {
                joystickPacka.position = zacatekDoteku;
            }
            if (joystickDynamickyZacatek != null)
            {
                joystickDynamickyZacatek.gameObject.SetActive(false);
            }
        }
        else if (joystickTouch == TypJoysticku.Dynamicky)
        {
            if (joystickDynamickyZacatek != null)
            {
                // A zero scale hides the dynamic graphics until a touch begins.
                joystickDynamickyZacatek.localScale = Vector3.zero;

                joystickDynamickyZacatekImage = joystickDynamickyZacatek.GetComponent<RawImage>();
                joystickDynamickyZacatekCR = joystickDynamickyZacatek.GetComponent<CanvasRenderer>();
            }
            if (joystickPacka != null)
            {
                joystickPacka.localScale = Vector3.zero;

                joystickPackaImage = joystickPacka.GetComponent<RawImage>();
                joystickPackaCR = joystickPacka.GetComponent<CanvasRenderer>();
            }
            if (joystickStatickyPodklad != null)
            {
                joystickStatickyPodklad.gameObject.SetActive(false);
            }
        }

        if (rozsahTyp == RozsahTyp.Procenta)
        {
            // A percentage range is a share of half the screen width. For example, width 1080 and
            // 20 give 1080 × 0.2 × 0.5 = 108 px.
            rozsahJoystickuPrepocteny = sirkaObrazu * (rozsahJoysticku / 100f) * 0.5f;
        }
        else
        {
            rozsahJoystickuPrepocteny = rozsahJoysticku;
        }
    }

    void Update()
    {
        OmezeniJoysticku();
        // Without the restriction, touches are handled every frame. With it, they are handled only
        // after the area flag is set.
        if (jsemVoblastiJoysticku || !omezJoystick)
        {
            TouchOvladani();
        }

        NastaveniHodnotJoysticku();
    }

    private void TouchOvladani()
    {
        foreach (Touch touch in Input.touches)
        {
            // A Began touch from any finger restarts following and cancels an ongoing return.
            if (touch.phase == TouchPhase.Began)
            {
                nastavJoystick = true;
                vratJoystick = false;

                // In static mode the target is computed at once from the first contact point
                // relative to the base.
                if (joystickTouch == TypJoysticku.Staticky)
                {
                    NastavCilovouHodnotu(touch);
                }
                else if (joystickTouch == TypJoysticku.Dynamicky && !touchBeganInit)
                {
                    zacatekDoteku = touch.position;
                    soucasnyDotek = zacatekDoteku;
                    // The target is reset so that a new dynamic stick starts centred.
                    hledanyVysledekJoysticku = Vector2.zero;

                    if (joystickDynamickyZacatek != null)
                    {
                        joystickDynamickyZacatek.localScale = Vector3.one;
                        joystickDynamickyZacatek.position = new Vector3(zacatekDoteku.x, zacatekDoteku.y, 0);
                    }
                    if (joystickPacka != null)
                    {
                        joystickPacka.localScale = Vector3.one;
                        joystickPacka.position = new Vector3(zacatekDoteku.x, zacatekDoteku.y, 0);
                    }
                }

                if (!touchBeganInit)
                {
                    fingerId = touch.fingerId;
                    touchBeganInit = true;
                }
            }
            else if (touch.phase == TouchPhase.Moved && fingerId == touch.fingerId)
            {
                NastavCilovouHodnotu(touch);
            }
            else if ((touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) && fingerId == touch.fingerId)
            {
                // Releasing the tracked finger starts the return and clears the area flag, so with
                // a restriction the next touch must qualify again.
                nastavJoystick = false;
                vratJoystick = true;
                touchBeganInit = false;
                jsemVoblastiJoysticku = false;
            }
        }
    }

    private void OmezeniJoysticku()
    {
        if (omezJoystick && typOmezeniJoysticku == TypOmezeniJoysticku.Procentualne)
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    // Only touches that start in the left part of the screen count. For example,
                    // 70% of width 1080 accepts x < 756.
                    if (touch.position.x < sirkaObrazu * procentaObrazuPrepoctene)
                    {
                        jsemVoblastiJoysticku = true;
                    }
                }
            }
        }
    }

    private void NastavCilovouHodnotu(Touch touch)
    {
        soucasnyDotek = touch.position;

        // A locked axis copies the origin's coordinate, which makes its component of the drag
        // zero.
        if (ovladaniJoystick.deaktivujX)
        {
            soucasnyDotek.x = zacatekDoteku.x;
        }
        if (ovladaniJoystick.deaktivujY)
        {
            soucasnyDotek.y = zacatekDoteku.y;
        }

        // Worked example with a range of 100: a drag of (150, 0) clamps to (100, 0) and becomes
        // (1, 0). A drag of (30, 40) has length 50 and becomes (0.3, 0.4).
        hledanyVysledekJoysticku = soucasnyDotek - zacatekDoteku;
        hledanyVysledekJoysticku = Vector2.ClampMagnitude(hledanyVysledekJoysticku, rozsahJoystickuPrepocteny);
        hledanyVysledekJoysticku /= rozsahJoystickuPrepocteny;
    }

    private void NastaveniHodnotJoysticku()
    {
        if (nastavJoystick)
        {
            // The output eases toward the target by the frame-time-scaled speed, so it lags behind
            // fast drags.
            vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, hledanyVysledekJoysticku, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlost);

            if (joystickPacka != null)
            {
                if (vysledekAnimujPacku)
                {
                    // The handle is lerped toward the finger, then its offset from the origin is
                    // clamped to the range circle.
                    joystickPacka.position = Vector2.ClampMagnitude(Vector2.Lerp(joystickPacka.position, soucasnyDotek, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlost) - zacatekDoteku, rozsahJoystickuPrepocteny) + zacatekDoteku;
                }
                else
                {
                    // The handle sits under the finger but is held within the range radius of the
                    // origin.
                    joystickPacka.position = Vector2.ClampMagnitude(soucasnyDotek - zacatekDoteku, rozsahJoystickuPrepocteny) + zacatekDoteku;
                }

                // Full alpha is set every frame while held, which cancels any fade started on the
                // previous release; only the dynamic stick fades.
                if (zmizeniJoysticku == ZmizeniJoysticku.Alfa && joystickTouch == TypJoysticku.Dynamicky)
                {
                    if (joystickDynamickyZacatek != null)
                    {
                        joystickDynamickyZacatekCR.SetAlpha(1);
                    }
                    if (joystickPacka != null)
                    {
                        joystickPackaCR.SetAlpha(1);
                    }
                }
            }
        }
        else if (vratJoystick)
        {
            // After release the output eases toward zero at the return speed, and the handle
            // slides back to the origin.
            vysledekJoysticku = Vector2.Lerp(vysledekJoysticku, Vector2.zero, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlostVraceni);

            if (joystickPacka != null)
            {
                joystickPacka.position = Vector3.Lerp(joystickPacka.position, zacatekDoteku, Time.deltaTime * ovladaniJoystick.vysledekJoystickuRychlostVraceni);
            }

            // Lerp only approaches zero, so below 0.001 the output is snapped to zero and the
            // return ends. A dynamic stick is then hidden either by zero scale or by fading.
            if (vysledekJoysticku.magnitude < 0.001f)
            {
                if (joystickTouch == TypJoysticku.Dynamicky)
                {
                    if (zmizeniJoysticku == ZmizeniJoysticku.Okamzite)
                    {
                        if (joystickDynamickyZacatek != null)
                        {
                            joystickDynamickyZacatek.localScale = Vector3.zero;
                        }
                        if (joystickPacka != null)
                        {
                            joystickPacka.localScale = Vector3.zero;
                        }
                    }
                    else if (zmizeniJoysticku == ZmizeniJoysticku.Alfa)
                    {
                        if (joystickDynamickyZacatek != null)
                        {
                            // The fade lasts casAlfa seconds and ignores Time.timeScale, so it
                            // still runs while the game is paused.
                            joystickDynamickyZacatekImage.CrossFadeAlpha(0, casAlfa, true);
                        }
                        if (joystickPacka != null)
                        {
                            joystickPackaImage.CrossFadeAlpha(0, casAlfa, true);
                        }
                    }
                }

                vratJoystick = false;
                vysledekJoysticku = Vector2.zero;
            }
        }
    }
}
