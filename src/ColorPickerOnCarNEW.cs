/*
 * Keeps one car's body, wheel and neon material colors in step with three shared color pickers and
 * with per-car save arrays indexed by ID. In the Garage scene, Start schedules SetInitialColors to
 * reapply any saved color whose flag is 3. After GarageManager assigns the pickers and calls
 * InitializeDefaultColors, picker changes preview on the materials. A purchase then calls
 * SetColor* to commit the picker color and Save*Color to copy it into the save state with flag 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ColorPickerOnCarNEW : MonoBehaviour {
    /// <summary>
    /// Every ID check compares this value with GarageManager.selectedIndex, and the save arrays are
    /// read at this index. It must therefore equal the car's position in
    /// GarageManager.spawnableVehicles and stay below the length those arrays got on the first run.
    /// </summary>
    [Header("UNIQUE ID FOR EACH SCRIPT")]
    public int ID;

    [Header("Car Mesh Renderers")]
    public Material bodyMaterial;
    public Material wheelMaterial;
    public Material neonMaterial;

    [Header("Color Pickers")]
    public ColorPicker pickerBody;
    public ColorPicker pickerWheel;
    public ColorPicker pickerNeon;

    /// <summary>
    /// These hold the last committed colors. SetColor* overwrites them after a purchase, so
    /// Discard* returns the picker to the most recently bought color, not the car's first one.
    /// </summary>
    [Header("Color to restore to")]
    public Color InitialBodyColor;
    public Color InitialWheelColor;
    public Color InitialNeonColor;

    [Header("Choosen color")]
    public Color ColorBody;
    public Color ColorWheel;
    public Color ColorNeon;

    /// <summary>
    /// Committed components that SaveBodyColor copies into the save state; committing Color(0.2,
    /// 0.5, 1) makes them 0.2, 0.5 and 1.
    /// </summary>
    [Header("Body R G B")]
    public float bodyR;
    public float bodyG;
    public float bodyB;

    [Header("Wheel R G B")]
    public float wheelR;
    public float wheelG;
    public float wheelB;

    [Header("Rim R G B")]
    public float neonR;
    public float neonG;
    public float neonB;

    private Scene m_Scene;

    /// <summary>
    /// Saved colors are restored only when the active scene has exactly this name.
    /// </summary>
    string garageSceneName = "Garage";

    private void Start () {
        // Get current scene
        m_Scene = SceneManager.GetActiveScene ();

        // Set colors from previous session
        if (m_Scene.name == garageSceneName) {
            // The 0.05 second delay runs SetInitialColors after this frame's Start calls. Its ID
            // check then sees the selectedIndex that GarageManager.Start loads, whichever Start
            // runs first.
            Invoke ("SetInitialColors", 0.05f);
        }
        
    }

    // Apply the color sto the components
    void SetInitialColors () {

        // Only the selected car restores colors. Each part is restored only when its flag is 3,
        // the value Save*Color writes, so a part with flag 0 keeps its material's own color.
        if (ID == GarageManager.Instance.selectedIndex) {

            if (SaveManager.Instance.state.isFirstTimeBodyColorChanged[ID] == 3) {
                bodyR = SaveManager.Instance.state.bodyR[ID];
                bodyG = SaveManager.Instance.state.bodyG[ID];
                bodyB = SaveManager.Instance.state.bodyB[ID];

                bodyMaterial.color = new Color (bodyR, bodyG, bodyB);
            }

            if (SaveManager.Instance.state.isFirstTimeWheelColorChanged[ID] == 3) {
                wheelR = SaveManager.Instance.state.wheelR[ID];
                wheelG = SaveManager.Instance.state.wheelG[ID];
                wheelB = SaveManager.Instance.state.wheelB[ID];

                wheelMaterial.color = new Color (wheelR, wheelG, wheelB);
            }

            if (SaveManager.Instance.state.isFirstTimeNeonColorChanged[ID] == 3) {
                neonR = SaveManager.Instance.state.neonR[ID];
                neonG = SaveManager.Instance.state.neonG[ID];
                neonB = SaveManager.Instance.state.neonB[ID];

                neonMaterial.color = new Color (neonR, neonG, neonB);
            }
        }
    }

    // Initially grab colors for this specific vehicle and apply them to Picker scripts
    public void InitializeDefaultColors () {
        // Cars other than the selected one leave the shared pickers alone. The pickers are used
        // here without null checks, so GarageManager.ZZZ_SetPickersOnActiveCar assigns them before
        // calling this.
        if (ID == GarageManager.Instance.selectedIndex) {
            // Grab the initial color from the car and apply it to our initial color
            if (bodyMaterial)
                InitialBodyColor = bodyMaterial.color;

            if (wheelMaterial)
                InitialWheelColor = wheelMaterial.color;

            if (neonMaterial)
                InitialNeonColor = neonMaterial.color;

            // Apply the color to the current color
            pickerBody.CurrentColor = InitialBodyColor;
            pickerWheel.CurrentColor = InitialWheelColor;
            pickerNeon.CurrentColor = InitialNeonColor;

            // Init choosen colors
            ColorBody = InitialBodyColor;
            ColorWheel = InitialWheelColor;
            ColorNeon = InitialNeonColor;

            // The handlers an earlier car or an earlier opening added are removed first, so each
            // picker holds only the shown car's handler.
            pickerBody.onValueChanged.RemoveAllListeners ();
            pickerBody.onValueChanged.AddListener (color => {
                // This check stops the handler from recoloring this car once selectedIndex has
                // moved to another car while the pickers still hold this handler.
                if (ID == GarageManager.Instance.selectedIndex) {
                    bodyMaterial.color = color;
                    ColorBody = color;

                    GarageManager.Instance.buyButtonBody_Money.interactable = true;
                    GarageManager.Instance.buyButtonBody_Ad.interactable = true;
                }
            });

            // ColorBody was just set to InitialBodyColor, so the material and the picker both end
            // on it and editing starts from the car's current look.
            bodyMaterial.color = pickerBody.CurrentColor;
            pickerBody.CurrentColor = ColorBody;


            pickerWheel.onValueChanged.RemoveAllListeners ();
            pickerWheel.onValueChanged.AddListener (color => {
                if (ID == GarageManager.Instance.selectedIndex) {
                    wheelMaterial.color = color;
                    ColorWheel = color;

                    GarageManager.Instance.buyButtonWheel_Money.interactable = true;
                    GarageManager.Instance.buyButtonWheel_Ad.interactable = true;
                }
            });

            wheelMaterial.color = pickerWheel.CurrentColor;
            pickerWheel.CurrentColor = ColorWheel;


            pickerNeon.onValueChanged.RemoveAllListeners ();
            pickerNeon.onValueChanged.AddListener (color => {
                if (ID == GarageManager.Instance.selectedIndex) {
                    neonMaterial.color = color;
                    ColorNeon = color;

                    GarageManager.Instance.buyButtonNeon_Money.interactable = true;
                    GarageManager.Instance.buyButtonNeon_Ad.interactable = true;
                }
            });

            neonMaterial.color = pickerNeon.CurrentColor;
            pickerNeon.CurrentColor = ColorNeon;

        }
    }

    //-----  ACTIONS ON BODY

    // Set current body color to the current color of the picker
    public void SetColorBody () {
        // This is a Unity null check: after ZZZ_UnsetPickersOnActiveCar clears the picker, the
        // commit is skipped. The components are read back from the material so that they match
        // what it holds.
        if (pickerBody) {
            bodyMaterial.color = pickerBody.CurrentColor;
            InitialBodyColor = bodyMaterial.color;
            bodyR = bodyMaterial.color.r;
            bodyG = bodyMaterial.color.g;
            bodyB = bodyMaterial.color.b;
        }
    }

    // Cancel the color chage on the body
    public void DiscardColorBody () {
        // Only the picker is reset. The material changes here only through the onValueChanged
        // handler that InitializeDefaultColors added.
        if (pickerBody) {
            pickerBody.CurrentColor = InitialBodyColor;
        }
    }

    // Save body color
    public void SaveBodyColor () {
        // This copies the fields that SetColorBody filled, so it must run after it.
        // GarageManager.ZZZ_BuyColorBody calls SaveManager.Instance.Save afterwards to persist the
        // state.
        SaveManager.Instance.state.bodyR[ID] = bodyR;
        SaveManager.Instance.state.bodyG[ID] = bodyG;
        SaveManager.Instance.state.bodyB[ID] = bodyB;
        SaveManager.Instance.state.isFirstTimeBodyColorChanged[ID] = 3;
    }


    //-----  ACTIONS ON WHEEL

    // Set current wheel color to the current color of the picker
    public void SetColorWheel () {
        if (pickerWheel) {
            wheelMaterial.color = pickerWheel.CurrentColor;
            InitialWheelColor = wheelMaterial.color;
            wheelR = wheelMaterial.color.r;
            wheelG = wheelMaterial.color.g;
            wheelB = wheelMaterial.color.b;
        }
    }

    // Cancel the color chage on the wheel
    public void DiscardColorWheel () {
        if (pickerWheel) {
            pickerWheel.CurrentColor = InitialWheelColor;
        }
    }

    // Save wheel color
    public void SaveWheelColor () {
        // Must follow SetColorWheel, whose fields it copies.
        SaveManager.Instance.state.wheelR[ID] = wheelR;
        SaveManager.Instance.state.wheelG[ID] = wheelG;
        SaveManager.Instance.state.wheelB[ID] = wheelB;
        SaveManager.Instance.state.isFirstTimeWheelColorChanged[ID] = 3;
    }


    //-----  ACTIONS ON NEON

    // Set current neon color to the current color of the picker
    public void SetColorNeon () {
        if (pickerNeon) {
            neonMaterial.color = pickerNeon.CurrentColor;
            InitialNeonColor = neonMaterial.color;
            neonR = neonMaterial.color.r;
            neonG = neonMaterial.color.g;
            neonB = neonMaterial.color.b;
        }
    }

    // Cancel the color change on the neon
    public void DiscardColorNeon () {
        if (pickerNeon) {
            pickerNeon.CurrentColor = InitialNeonColor;
        }
    }

    // Save neon color
    public void SaveNeonColor () {
        // Must follow SetColorNeon, whose fields it copies.
        SaveManager.Instance.state.neonR[ID] = neonR;
        SaveManager.Instance.state.neonG[ID] = neonG;
        SaveManager.Instance.state.neonB[ID] = neonB;
        SaveManager.Instance.state.isFirstTimeNeonColorChanged[ID] = 3;
    }
}
