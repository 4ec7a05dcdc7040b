/*
 * Pause-and-tune menu drawn with Unity's immediate-mode GUI. A small button pauses the game and
 * opens a full-screen panel of sliders and text fields, which edit the public tuning values on
 * this component in place. Start must run before the panel is drawn, because it builds the
 * backdrop texture and works out every layout coordinate from the screen size. While the panel is
 * open, each OnGUI pass parses the five text fields and writes the results into
 * scene_game.TIME_LEVEL for the current zone, so edits reach that shared table frame by frame
 * rather than on close. Back or Escape unpauses.
 */
using UnityEngine;
using System;

[System.Serializable]
public class options : MonoBehaviour {
    private collision_manager DamageManager;
    public GUIStyle stl;
    public GUIStyle stlSlider;
    public GUISkin customSkin;
    public Rect optionsRect;
    /// <summary>
    /// Switches OnGUI between showing only the pause button and showing the full options panel. It
    /// starts false, so the button shows first.
    /// </summary>
    private bool optionsMode;
    /// <summary>
    /// Movement values edited by the sliders in rows 0 to 3 of the left column: maxSpeed ranges 1
    /// to 50, maxSpeedR 1 to 20, and dMov and dMovR 1 to 100.
    /// </summary>
    public float maxSpeed;
    public float maxSpeedR;
    public float dMov;
    public float dMovR;
    
    /// <summary>
    /// Paired values for each obstacle kind: every _SPEED slider runs 0 to 1 and every _DAMAGE
    /// slider runs 1 to 100. EB_SPEED and EB_DAMAGE get defaults but no slider in this panel.
    /// </summary>
    public float GLOW_SPEED;
    public float GLOW_DAMAGE;
    public float STONE_SPEED;
    public float STONE_DAMAGE;
    public float BOX_SPEED;
    public float BOX_DAMAGE;
    public float RING_SPEED;
    public float RING_DAMAGE;
    public float DOOR_SPEED;
    public float DOOR_DAMAGE;
    public float EB_SPEED;
    public float EB_DAMAGE;
    
    /// <summary>
    /// Bonus amounts edited on row 11, both ranging 0 to 100.
    /// </summary>
    public float PLUS_SHIELD;
    public float PLUS_NITRO;
    
    /// <summary>
    /// Edited on row 12 with a range of 1 to 10.
    /// </summary>
    public float ARMOR;
    
    /// <summary>
    /// Raw text of the five time fields. They are kept as strings so partial or invalid input
    /// survives from one frame to the next while the user types.
    /// </summary>
    private string stringToEdit_1;
    private string stringToEdit_2;
    private string stringToEdit_3;
    private string stringToEdit_4;
    private string stringToEdit_5;
    /// <summary>
    /// Last successfully parsed value of each time field. A field that fails to parse leaves its
    /// value unchanged.
    /// </summary>
    public float TIME_LEVEL_1;
    public float TIME_LEVEL_2;
    public float TIME_LEVEL_3;
    public float TIME_LEVEL_4;
    public float TIME_LEVEL_5;
    
    /// <summary>
    /// One-pixel texture stretched over the whole screen as the panel backdrop.
    /// </summary>
    Texture2D LabelTex;
    private Color mColor;
    
    /// <summary>
    /// Pixel positions and sizes for the panel layout, computed once in Start from the screen size.
    /// </summary>
    private float xStart_1;
    private float xStart_2;
    private float xStart_3;
    
    private float yStart_1;
    private float sizeSlider;
    private float yDelta;

    /// <summary>
    /// Sets the defaults. For a serialized MonoBehaviour, public values saved in the scene or
    /// prefab replace these after construction.
    /// </summary>
    public options() {
        this.maxSpeed = 18f;
        this.maxSpeedR = 14f;
        this.dMov = 12f;
        this.dMovR = 38f;
        
        this.GLOW_SPEED = 0.2f;
        this.GLOW_DAMAGE = 20;
        this.STONE_SPEED = 0.5f;
        this.STONE_DAMAGE = 40;
        this.BOX_SPEED = 0.3f;
        this.BOX_DAMAGE = 20;
        this.RING_SPEED = 0.4f;
        this.RING_DAMAGE = 30;
        this.DOOR_SPEED = 1f;
        this.DOOR_DAMAGE = 100;
        this.EB_SPEED = 1f;
        this.EB_DAMAGE = 100;
        
        this.PLUS_SHIELD = 5f;
        this.PLUS_NITRO = 5f;
        
        this.ARMOR = 2f;
        
        // The fields start as "150". Opening the panel overwrites them with the current zone's
        // stored times before they are ever drawn, because the text fields appear only in options
        // mode.
        this.stringToEdit_1 = "150";
        this.stringToEdit_2 = "150";
        this.stringToEdit_3 = "150";
        this.stringToEdit_4 = "150";
        this.stringToEdit_5 = "150";
        this.TIME_LEVEL_1 = 25;
        this.TIME_LEVEL_2 = 50;
        this.TIME_LEVEL_3 = 50;
        this.TIME_LEVEL_4 = 46;
        this.TIME_LEVEL_5 = 72;
    }

    /// <summary>
    /// Finds the collision_manager, builds the backdrop and fixes the layout. The layout is taken
    /// only here, so a later change of resolution keeps the old positions.
    /// </summary>
    public virtual void Start () {
        this.DamageManager = UnityEngine.Object.FindObjectOfType (typeof(collision_manager)) as collision_manager;
        this.LabelTex = new Texture2D (1, 1);
        // A dark colour with alpha 0.9 lets the game show faintly behind the panel. Repeat wrap
        // keeps the single colour uniform when the texture is stretched.
        this.mColor = new Color (0.04f, 0f, 0.16f, 0.9f);
        this.LabelTex.SetPixel (0, 0, this.mColor);
        this.LabelTex.SetPixel (1, 0, this.mColor);
        this.LabelTex.SetPixel (1, 1, this.mColor);
        this.LabelTex.SetPixel (0, 1, this.mColor);
        this.LabelTex.Apply ();
        this.LabelTex.wrapMode = TextureWrapMode.Repeat;
        // Worked example on a 1920x1080 screen: xStart_1 = 64, xStart_2 = 960 + 64 = 1024 (integer
        // halving), xStart_3 = 192 + 1024 = 1216. yStart_1 = 64 because it also uses the width,
        // sizeSlider = 640 and yDelta = 72, so row n sits at y = 64 + 72n.
        this.xStart_1 = Screen.width / 30f;
        this.xStart_2 = Screen.width / 2 + this.xStart_1;
        this.xStart_3 = Screen.width / 10 + this.xStart_2;
        
        this.yStart_1 = Screen.width / 30f;
        this.sizeSlider = Screen.width / 3f;
        this.yDelta = Screen.height / 15f;
    }

    /// <summary>
    /// OnGUI can run several times per frame, once per GUI event, so each pass redraws the controls
    /// and rewrites the same values. Unity keeps calling it while Time.timeScale is 0, which is
    /// what lets the panel work while the game is paused.
    /// </summary>
    public virtual void OnGUI () {
        if (!this.optionsMode) {
            GUI.skin = this.customSkin;
            if (GUI.Button (this.optionsRect, "| |")) {
                this.optionsMode = true;
                // A timeScale of 0 stops scaled time, freezing physics and any movement scaled by
                // it until Back sets it back to 1.
                Time.timeScale = 0f;
                // Loads the current zone's five stored times into the fields. The row index is
                // ZONE - 1, so ZONE 1 reads row 0. These reads happen once each time the panel
                // opens.
                this.stringToEdit_1 = scene_game.TIME_LEVEL[scene_game.ZONE - 1][0].ToString();
                this.stringToEdit_2 = scene_game.TIME_LEVEL[scene_game.ZONE - 1][1].ToString();
                this.stringToEdit_3 = scene_game.TIME_LEVEL[scene_game.ZONE - 1][2].ToString();
                this.stringToEdit_4 = scene_game.TIME_LEVEL[scene_game.ZONE - 1][3].ToString();
                this.stringToEdit_5 = scene_game.TIME_LEVEL[scene_game.ZONE - 1][4].ToString();
            }
        } else {
            // The backdrop is drawn first so that every control drawn after it sits on top.
            GUI.DrawTexture (new Rect (0f, 0f, Screen.width, Screen.height), this.LabelTex);
            GUI.skin = this.customSkin;
            // Rows 0 to 3 of the left column. Each slider gets a caption drawn Screen.height / 25
            // pixels above it (43 on a 1080 screen) and its value with one decimal just past the
            // slider's right end.
            maxSpeed = GUI.HorizontalSlider (new Rect (this.xStart_1, this.yStart_1
                        + 0 * this.yDelta, this.sizeSlider, 20), maxSpeed, 1f, 50f);
            GUI.Label (new Rect (this.xStart_1, this.yStart_1 + 0 * this.yDelta - Screen.height / 25, 50, 20), "Max Speed");
            GUI.Label (new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 0 * this.yDelta, 50, 20), maxSpeed.ToString ("f1"), stlSlider);
            
            this.maxSpeedR = GUI.HorizontalSlider (new Rect (this.xStart_1, this.yStart_1
                        + 1 * this.yDelta, this.sizeSlider, 20), this.maxSpeedR, 1f, 20f);
            GUI.Label (new Rect (this.xStart_1, this.yStart_1 + 1 * this.yDelta - Screen.height / 25, 50, 20), "Max Speed Rotation");
            GUI.Label (new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 1 * this.yDelta, 50, 20), this.maxSpeedR.ToString ("f1"), stlSlider);
            
            this.dMov = GUI.HorizontalSlider (new Rect (this.xStart_1, this.yStart_1
                        + 2 * this.yDelta, this.sizeSlider, 20), this.dMov, 1f, 100f);
            GUI.Label (new Rect (this.xStart_1, this.yStart_1 + 2 * this.yDelta - Screen.height / 25, 50, 20), "Acceleration");
            GUI.Label (new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 2 * this.yDelta, 50, 20), this.dMov.ToString ("f1"), stlSlider);
            
            this.dMovR = GUI.HorizontalSlider (new Rect (this.xStart_1, this.yStart_1
                        + 3 * this.yDelta, this.sizeSlider, 20), this.dMovR, 1f, 100f);
            GUI.Label (new Rect (this.xStart_1, this.yStart_1 + 3 * this.yDelta - Screen.height / 25, 50, 20), "Acceleration Rotation");
            GUI.Label (new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 3 * this.yDelta, 50, 20), this.dMovR.ToString ("f1"), stlSlider);
            
            // Rows 6 to 9 pair each obstacle's speed slider in the left column with its damage
            // slider in the right column at xStart_2. Rows 4 and 5 on the left stay empty.
            GLOW_SPEED = GUI.HorizontalSlider(new Rect (this.xStart_1, this.yStart_1
                        + 6 * this.yDelta, this.sizeSlider, 20), this.GLOW_SPEED, 0f, 1f);
            GUI.Label(new Rect (this.xStart_1, this.yStart_1 + 6 * this.yDelta - Screen.height / 25, 50, 20), "WallGlow Speed Damage");
            GUI.Label(new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 6 * this.yDelta, 50, 20), GLOW_SPEED.ToString ("f1"), stlSlider);
            
            GLOW_DAMAGE = GUI.HorizontalSlider(new Rect (this.xStart_2, this.yStart_1
                        + 6 * this.yDelta, this.sizeSlider, 20), this.GLOW_DAMAGE, 1f, 100f);
            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 6 * this.yDelta - Screen.height / 25, 50, 20), "WallGlow Shield/Hp Damage");
            GUI.Label(new Rect (this.xStart_2 + this.sizeSlider, this.yStart_1
                        + 6 * this.yDelta, 50, 20), GLOW_DAMAGE.ToString ("f1"), stlSlider);
            
            STONE_SPEED = GUI.HorizontalSlider(new Rect (this.xStart_1, this.yStart_1
                        + 7 * this.yDelta, this.sizeSlider, 20), this.STONE_SPEED, 0f, 1f);
            GUI.Label(new Rect (this.xStart_1, this.yStart_1 + 7 * this.yDelta - Screen.height / 25, 50, 20), "WallStone Speed Damage");
            GUI.Label(new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 7 * this.yDelta, 50, 20), STONE_SPEED.ToString ("f1"), stlSlider);
            
            STONE_DAMAGE = GUI.HorizontalSlider(new Rect (this.xStart_2, this.yStart_1
                        + 7 * this.yDelta, this.sizeSlider, 20), this.STONE_DAMAGE, 1f, 100f);
            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 7 * this.yDelta - Screen.height / 25, 50, 20), "WallStone Shield/Hp Damage");
            GUI.Label(new Rect (this.xStart_2 + this.sizeSlider, this.yStart_1
                        + 7 * this.yDelta, 50, 20), STONE_DAMAGE.ToString ("f1"), stlSlider);
            
            BOX_SPEED = GUI.HorizontalSlider(new Rect (this.xStart_1, this.yStart_1
                        + 8 * this.yDelta, this.sizeSlider, 20), this.BOX_SPEED, 0f, 1f);
            GUI.Label(new Rect (this.xStart_1, this.yStart_1 + 8 * this.yDelta - Screen.height / 25, 50, 20), "Box Speed Damage");
            GUI.Label(new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 8 * this.yDelta, 50, 20), BOX_SPEED.ToString ("f1"), stlSlider);
            
            BOX_DAMAGE = GUI.HorizontalSlider(new Rect (this.xStart_2, this.yStart_1
                        + 8 * this.yDelta, this.sizeSlider, 20), this.BOX_DAMAGE, 1f, 100f);
            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 8 * this.yDelta - Screen.height / 25, 50, 20), "Box Shield/Hp Damage");
            GUI.Label(new Rect (this.xStart_2 + this.sizeSlider, this.yStart_1
                        + 8 * this.yDelta, 50, 20), BOX_DAMAGE.ToString ("f1"), stlSlider);
            
            RING_SPEED = GUI.HorizontalSlider(new Rect (this.xStart_1, this.yStart_1
                        + 9 * this.yDelta, this.sizeSlider, 20), this.RING_SPEED, 0f, 1f);
            GUI.Label(new Rect (this.xStart_1, this.yStart_1 + 9 * this.yDelta - Screen.height / 25, 50, 20), "Ring Speed Damage");
            GUI.Label(new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 9 * this.yDelta, 50, 20), RING_SPEED.ToString ("f1"), stlSlider);
            
            RING_DAMAGE = GUI.HorizontalSlider(new Rect (this.xStart_2, this.yStart_1
                        + 9 * this.yDelta, this.sizeSlider, 20), this.RING_DAMAGE, 1f, 100f);
            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 9 * this.yDelta - Screen.height / 25, 50, 20), "Ring Shield/Hp Damage");
            GUI.Label(new Rect (this.xStart_2 + this.sizeSlider, this.yStart_1
                        + 9 * this.yDelta, 50, 20), RING_DAMAGE.ToString ("f1"), stlSlider);

            // The right column of rows 0 to 4 holds the five time fields, with labels at xStart_2
            // and inputs at xStart_3. TextField caps input at 5 characters.
            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 0 * this.yDelta, 90, 20), "Time Level 1: ");
            stringToEdit_1 = GUI.TextField(new Rect (this.xStart_3, this.yStart_1 + 0 * this.yDelta, 90, 20), stringToEdit_1, 5);

            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 1 * this.yDelta, 90, 20), "Time Level 2: ");
            stringToEdit_2 = GUI.TextField(new Rect (this.xStart_3, this.yStart_1 + 1 * this.yDelta, 90, 20), stringToEdit_2, 5);

            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 2 * this.yDelta, 90, 20), "Time Level 3: ");
            stringToEdit_3 = GUI.TextField(new Rect (this.xStart_3, this.yStart_1 + 2 * this.yDelta, 90, 20), stringToEdit_3, 5);

            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 3 * this.yDelta, 90, 20), "Time Level 4: ");
            stringToEdit_4 = GUI.TextField(new Rect (this.xStart_3, this.yStart_1 + 3 * this.yDelta, 90, 20), stringToEdit_4, 5);

            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 4 * this.yDelta, 90, 20), "Time Level 5: ");
            stringToEdit_5 = GUI.TextField(new Rect (this.xStart_3, this.yStart_1 + 4 * this.yDelta, 90, 20), stringToEdit_5, 5);

            // int.TryParse rejects empty text, a lone sign and decimals. For example, clearing a
            // field or typing 12.5 keeps the last good value instead of writing 0.
            int parsed;
            if (int.TryParse(stringToEdit_1, out parsed)) TIME_LEVEL_1 = parsed;
            if (int.TryParse(stringToEdit_2, out parsed)) TIME_LEVEL_2 = parsed;
            if (int.TryParse(stringToEdit_3, out parsed)) TIME_LEVEL_3 = parsed;
            if (int.TryParse(stringToEdit_4, out parsed)) TIME_LEVEL_4 = parsed;
            if (int.TryParse(stringToEdit_5, out parsed)) TIME_LEVEL_5 = parsed;
            
            // Writes each parsed time back into the current zone's row of the shared table on
            // every pass, not only when Back is pressed. The inequality test just skips rewriting
            // equal values.
            if (scene_game.TIME_LEVEL[scene_game.ZONE - 1][0] != TIME_LEVEL_1)
                scene_game.TIME_LEVEL[scene_game.ZONE - 1][0] = TIME_LEVEL_1;
            if (scene_game.TIME_LEVEL[scene_game.ZONE - 1][1] != TIME_LEVEL_2)
                scene_game.TIME_LEVEL[scene_game.ZONE - 1][1] = TIME_LEVEL_2;
            if (scene_game.TIME_LEVEL[scene_game.ZONE - 1][2] != TIME_LEVEL_3)
                scene_game.TIME_LEVEL[scene_game.ZONE - 1][2] = TIME_LEVEL_3;
            if (scene_game.TIME_LEVEL[scene_game.ZONE - 1][3] != TIME_LEVEL_4)
                scene_game.TIME_LEVEL[scene_game.ZONE - 1][3] = TIME_LEVEL_4;
            if (scene_game.TIME_LEVEL[scene_game.ZONE - 1][4] != TIME_LEVEL_5)
                scene_game.TIME_LEVEL[scene_game.ZONE - 1][4] = TIME_LEVEL_5;
            
            // Row 10 is left empty as a gap. Row 11 holds the two bonus sliders side by side.
            PLUS_SHIELD = GUI.HorizontalSlider(new Rect (this.xStart_1, this.yStart_1
                        + 11 * this.yDelta, this.sizeSlider, 20), this.PLUS_SHIELD, 0f, 100f);
            GUI.Label(new Rect (this.xStart_1, this.yStart_1 + 11 * this.yDelta - Screen.height / 25, 50, 20), "Bonus Plus Shield");
            GUI.Label(new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 11 * this.yDelta, 50, 20), PLUS_SHIELD.ToString ("f1"), stlSlider);
            
            PLUS_NITRO = GUI.HorizontalSlider(new Rect (this.xStart_2, this.yStart_1
                        + 11 * this.yDelta, this.sizeSlider, 20), this.PLUS_NITRO, 0f, 100f);
            GUI.Label(new Rect (this.xStart_2, this.yStart_1 + 11 * this.yDelta - Screen.height / 25, 50, 20), "Bonus Plus Nitro");
            GUI.Label(new Rect (this.xStart_2 + this.sizeSlider, this.yStart_1
                        + 11 * this.yDelta, 50, 20), PLUS_NITRO.ToString ("f1"), stlSlider);
            
            // Armor is alone on row 12, the last slider row. On a 1080 screen that is y = 64 + 12
            // * 72 = 928.
            ARMOR = GUI.HorizontalSlider(new Rect (this.xStart_1, this.yStart_1
                        + 12 * this.yDelta, this.sizeSlider, 20), this.ARMOR, 1f, 10f);
            GUI.Label(new Rect (this.xStart_1, this.yStart_1 + 12 * this.yDelta - Screen.height / 25, 50, 20), "Armor");
            GUI.Label(new Rect (this.xStart_1 + this.sizeSlider, this.yStart_1
                        + 12 * this.yDelta, 50, 20), ARMOR.ToString ("f1"), stlSlider);
            
            // Back sits 2 * yStart_1 above the bottom edge, which is 952 on a 1080 screen with
            // yStart_1 = 64. Input.GetKey is true on every frame the key is held, so holding
            // Escape also closes the panel.
            if (GUI.Button (new Rect (this.xStart_1, Screen.height - 2 * this.yStart_1, 90, 20), "Back") 
                    || Input.GetKey (KeyCode.Escape)) {
                // Returns time to normal speed and goes back to drawing only the pause button.
                this.optionsMode = false;
                Time.timeScale = 1f;
            }
        }
    }
}
