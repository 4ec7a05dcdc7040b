/*
 * Handles the motorcycle's contacts with tagged track objects, choosing the effect from the
 * object's tag. Start caches the controller, damage GUI, sound and scene objects that setCollision
 * later uses without null checks, so it must run first. Obstacle tags cost speed and shield/HP
 * through Damage, scaled by how close the current speed is to the scene's speed limit. Bonus tags
 * raise speed, shield or nitro, or start scene effects. A door tag turns the bike into a free
 * physics body as a crash. tempObj holds the last object handled so that repeated contacts with it
 * are ignored until another object is hit or setRestart clears it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class collision_manager : MonoBehaviour
{
    private gui_damage GuiDamage;

    private controller Controller;

    private controller_value ControllerValue;

    private scene_game GameScene;

    public GameObject SparksBottom;

    public GameObject SparksRight;

    public GameObject SparksLeft;

    /// <summary>
    /// Last object handled by setCollision; a later call with the same object returns at once.
    /// </summary>
    private GameObject tempObj;

    private string tagObj;

    /// <summary>
    /// Set on each handled collision from the speed ratio, then read by Damage; both factors
    /// currently use the same formula.
    /// </summary>
    private float FACTOR_SPEED;

    private float FACTOR_DAMAGE;

    /// <summary>
    /// Each SPEED value is the share of current speed an obstacle removes at full factor; each
    /// DAMAGE value is its base damage before scaling by the factor and dividing by armor.
    /// </summary>
    private float GLOW_SPEED = 0.2f;

    private float GLOW_DAMAGE = 20;

    private float STONE_SPEED = 0.5f;

    private float STONE_DAMAGE = 40;

    private float BOX_SPEED = 0.3f;

    private float BOX_DAMAGE = 20;

    private float RING_SPEED = 0.4f;

    private float RING_DAMAGE = 30;

    private float DOOR_SPEED = 1f;

    private float DOOR_DAMAGE = 100;

    private float EB_SPEED = 1f;

    private float EB_DAMAGE = 100;

    /// <summary>
    /// Amounts added by shield and nitro pickups, each capped at 100.
    /// </summary>
    private float PLUS_SHIELD = 5f;

    private float PLUS_NITRO = 5f;

    private Sound mSound;

    public AudioClip SoundEnemyWall;

    public AudioClip SoundEnemyStone;

    public AudioClip SoundEnemyBox;

    public AudioClip SoundEnemyRing;

    public AudioClip SoundSpeedPlus;

    public AudioClip SoundSpeedMinus;

    public AudioClip SoundBonus;

    public AudioClip SoundSuperBonus;

    public AudioClip SoundSparks;

    private GameObject Moto;

    private GameObject TriggerCamera;

    private GameObject TriggerMoto;

    /// <summary>
    /// Objects are looked up by name or type once here; the two trigger objects may be missing,
    /// which only the door branch checks.
    /// </summary>
    public virtual void Start()
    {
        GuiDamage = FindObjectOfType(typeof(gui_damage)) as gui_damage;
        Controller = (controller)GameObject.Find("controller_transform").GetComponent(typeof(controller));
        ControllerValue = (controller_value)GameObject.Find("controller_transform").GetComponent(typeof(controller_value));
        mSound = FindObjectOfType(typeof(Sound)) as Sound;
        GameScene = FindObjectOfType(typeof(scene_game)) as scene_game;
        Moto = GameObject.Find("motorcycle");
        TriggerCamera = GameObject.Find("trigger_camera");
        TriggerMoto = GameObject.Find("trigger_moto");
    }

    /// <summary>
    /// Clearing the last handled object lets the same object trigger again after a restart.
    /// </summary>
    public virtual void setRestart()
    {
        tempObj = null;
    }

    public virtual void setCollision(GameObject CollisionObj)
    {
        // Ignores contacts while stopped, after game over, during time rewind, on the object just
        // handled, and on untagged or road objects.
        if (Controller.movSpeed == 0 || scene_game.GAME_OVER || settings.IS_TIMEREWIND || tempObj == CollisionObj || CollisionObj.tag == "Untagged" || CollisionObj.tag == "road")
            return;
        // The ratio is speed over the larger of speed and MAX_SPEED_TEMP, so it never exceeds 1.
        // Example: speed 50, limit 100 gives 0.5, and 0.5^1.5 is about 0.354; at or above the
        // limit the factor is 1.
        FACTOR_SPEED = Mathf.Pow(Mathf.Abs(Controller.movSpeed / Mathf.Max(Controller.movSpeed, GameScene.MAX_SPEED_TEMP)), 1.5f);
        FACTOR_DAMAGE = Mathf.Pow(Mathf.Abs(Controller.movSpeed / Mathf.Max(Controller.movSpeed, GameScene.MAX_SPEED_TEMP)), 1.5f);
        tagObj = CollisionObj.tag;
        if (tagObj == "eWallGlow")
        {
            GuiDamage.SetDamage();
            mSound.playNewSound(SoundEnemyWall, 1f, 1f);
            Damage(GLOW_SPEED, GLOW_DAMAGE);
            setSparks();
            mSound.StartCoroutine_Auto(mSound.playVibro(0.3f));
        }
        else if (tagObj == "eWallStone")
        {
            GuiDamage.SetDamage();
            mSound.playNewSound(SoundEnemyStone, 1f, 1f);
            Damage(STONE_SPEED, STONE_DAMAGE);
            setSparks();
            mSound.StartCoroutine_Auto(mSound.playVibro(0.4f));
        }
        else if (tagObj == "eFanStone")
        {
            GuiDamage.SetDamage();
            mSound.playNewSound(SoundEnemyStone, 1f, 1f);
            Damage(STONE_SPEED, STONE_DAMAGE);
            setSparks();
            mSound.StartCoroutine_Auto(mSound.playVibro(0.4f));
        }
        else if (tagObj == "eFanGlow")
        {
            GuiDamage.SetDamage();
            mSound.playNewSound(SoundEnemyWall, 1f, 1f);
            Damage(GLOW_SPEED, GLOW_DAMAGE);
            setSparks();
            mSound.StartCoroutine_Auto(mSound.playVibro(0.3f));
        }
        else if (tagObj == "eBox")
        {
            GuiDamage.SetDamage();
            mSound.playNewSound(SoundEnemyBox, 1f, 1f);
            Damage(BOX_SPEED, BOX_DAMAGE);
            setSparks();
            mSound.StartCoroutine_Auto(mSound.playVibro(0.2f));
        }
        else if (tagObj == "eRing")
        {
            GuiDamage.SetDamage();
            mSound.playNewSound(SoundEnemyRing, 1f, 1f);
            Damage(RING_SPEED, RING_DAMAGE);
            setSparks();
            mSound.StartCoroutine_Auto(mSound.playVibro(0.4f));
        }
        else if (tagObj == "eDoor")
        {
            // The door ends the run: shield and HP go to zero, player control and follow_ground
            // are switched off, and the bike gets its own collider and rigidbody to tumble.
            GameScene.offsetGhostNow();
            mSound.playNewSound(SoundEnemyStone, 1f, 1f);
            mSound.StartCoroutine_Auto(mSound.playVibro(0.5f));
            if (settings.IS_TSCALE)
                GameScene.StartCoroutine_Auto(GameScene.offsetTScale());
            if (settings.IS_NITRO)
                GameScene.offsetNitro();
            if (TriggerCamera != null)
                TriggerCamera.active = false;
            if (TriggerMoto != null)
                TriggerMoto.active = false;
            // Gravity is pointed along the controller's local down axis rather than world down.
            Physics.gravity = -GameObject.Find("controller_transform").transform.up * 9;
            scene_game.MOTO_CONTROL = false;
            scene_game.MOTO_CRASH_DOOR = true;
            settings.HP = 0;
            settings.SHIELD = 0;
            // TIME_STOP uses realtime, so the one-second delay holds under changed time scale.
            scene_game.TIME_STOP = Time.realtimeSinceStartup + 1;
            ((follow_ground)GameObject.Find("controller_transform").GetComponent(typeof(follow_ground))).enabled = false;
            ((controller_animation)Moto.GetComponent(typeof(controller_animation))).enabled = false;
            CapsuleCollider mCapsuleCollider = (CapsuleCollider)Moto.AddComponent(typeof(CapsuleCollider));
            mCapsuleCollider.center = new Vector3(-0.88f, 0, -0.001f);
            mCapsuleCollider.radius = 0.51f;
            mCapsuleCollider.height = 2.54f;
            mCapsuleCollider.direction = 0;
            Rigidbody mRigidbody = (Rigidbody)Moto.AddComponent(typeof(Rigidbody));
            mRigidbody.useGravity = true;
            mRigidbody.mass = 5;
            mRigidbody.drag = 0.01f;
            mRigidbody.angularDrag = 0.1f;
            // Forces are divided by Time.timeScale, so they grow when time is slowed.
            mRigidbody.AddRelativeTorque(2000, -7000 / Time.timeScale, 0, ForceMode.Impulse);
            mRigidbody.AddForce(-Controller.transform.forward * Controller.movSpeed * 50 / Time.timeScale);
            mRigidbody.AddForce(Controller.transform.up * 900 / Time.timeScale);
        }
        else if (tagObj == "eElectro")
        {
            // A first hit starts the electro effect; a hit while it is active pushes its end to 10
            // seconds from now.
            if (!scene_game.ELECTRO_DAMAGE)
                GameScene.setElectro();
            else
                scene_game.ELECTRO_STOPTIME = Time.time + 10;
        }
        else if (tagObj == "speedPlus")
        {
            mSound.playNewSound(SoundSpeedPlus, 1f, 1f);
            // The gain shrinks as speed nears MAX_SPEED_X. Example: limit 100, speed 40 gives 40 +
            // 40 × 0.6 = 64; at the limit the gain is zero.
            Controller.movSpeed = Controller.movSpeed + Controller.movSpeed * (1 - Mathf.Abs(Controller.movSpeed / settings.MAX_SPEED_X));
        }
        else if (tagObj == "speedMinus")
        {
            mSound.playNewSound(SoundSpeedMinus, 1f, 1f);
            Controller.movSpeed = Controller.movSpeed * 0.5f;
        }
        else if (tagObj == "bonusCoins")
        {
            GuiDamage.SetBonusGreen();
            mSound.playNewSound(SoundSuperBonus, 1f, 1f);
            GameObject mGameObject = GameObject.Find("ScoreCircle");
            // Every child of ScoreCircle and its descendants is activated before the score
            // component is read.
            foreach (Transform i in mGameObject.transform)
            {
                i.gameObject.SetActiveRecursively(true);
            }
            score_complete mscore_complete = (score_complete)mGameObject.GetComponentInChildren(typeof(score_complete));
            // The amount is parsed from the object's name after its first 12 characters, so the
            // name must be at least that long.
            mscore_complete.setTime(UnityBuiltins.parseInt(CollisionObj.name.Substring(12)));
        }
        else if (tagObj == "bonusTRewind")
        {
            mSound.playNewSound(SoundSuperBonus, 1f, 1f);
            // The bonus branches below read their amount from the object's name the same way, with
            // a different number of leading characters skipped.
            GameScene.setTRewind(UnityBuiltins.parseInt(CollisionObj.name.Substring(14)));
        }
        else if (tagObj == "bonusGhost")
        {
            mSound.playNewSound(SoundSuperBonus, 1f, 1f);
            GameScene.setGhost((float)UnityBuiltins.parseInt(CollisionObj.name.Substring(12)));
        }
        else if (tagObj == "bonusTScale")
        {
            mSound.playNewSound(SoundSuperBonus, 1f, 1f);
            GameScene.StartCoroutine_Auto(GameScene.setTScale(UnityBuiltins.parseInt(CollisionObj.name.Substring(13))));
        }
        else if (tagObj == "bonusShield")
        {
            // While the electro effect is active the shield pickup does nothing at all, not even
            // counting as a bonus.
            if (!scene_game.ELECTRO_DAMAGE)
            {
                scene_game.COUNT_BONUS++;
                GuiDamage.SetBonusBlue();
                mSound.playNewSound(SoundBonus, 1f, 1f);
                // Example: shield 97 plus 5 would pass 100, so it is set to 100.
                if (!(settings.SHIELD + PLUS_SHIELD > 100))
                    settings.SHIELD += PLUS_SHIELD;
                else
                    settings.SHIELD = 100;
            }
        }
        else if (tagObj == "bonusNitro")
        {
            // The bonus is counted and shown even when nitro is disabled; only the nitro value
            // depends on USE_NITRO.
            scene_game.COUNT_BONUS++;
            GuiDamage.SetBonusGreen();
            mSound.playNewSound(SoundBonus, 1f, 1f);
            if (settings.USE_NITRO)
                if (!(settings.NITRO + PLUS_NITRO > 100))
                    settings.NITRO += PLUS_NITRO;
                else
                    settings.NITRO = 100;
        }
        // Set after any tag that passed the guard, including tags matching no branch.
        tempObj = CollisionObj;
    }

    /// <summary>
    /// Cuts speed by movSpeed × FACTOR_SPEED × mSpeed, then spends the scaled damage on the shield
    /// first, passing any excess to HP. Example: factor 0.354, speed 50, stone values, armor 1:
    /// speed drops about 8.84 to 41.16 and damage is about 14.1.
    /// </summary>
    public virtual void Damage(float mSpeed, float mDamage)
    {
        Controller.movSpeed = Controller.movSpeed - Controller.movSpeed * FACTOR_SPEED * mSpeed;
        if (!(settings.SHIELD - FACTOR_DAMAGE * mDamage / settings.ARMOR < (double)0))
            settings.SHIELD -= FACTOR_DAMAGE * mDamage / settings.ARMOR;
        else if (settings.SHIELD == 0)
            if (!(settings.HP - FACTOR_DAMAGE * mDamage / settings.ARMOR < (double)0))
                settings.HP -= FACTOR_DAMAGE * mDamage / settings.ARMOR;
            else
                settings.HP = 0;
        else
        {
            // With a partial shield, the shield is emptied and only the excess goes to HP.
            // Example: shield 10, damage 14.1 leaves 4.1 for HP.
            float overflow = Mathf.Abs((float)(settings.SHIELD - FACTOR_DAMAGE * mDamage / settings.ARMOR));
            settings.SHIELD = 0;
            if (!(settings.HP - overflow < (double)0))
                settings.HP -= overflow;
            else
                settings.HP = 0;
        }
    }

    /// <summary>
    /// Turns on the right and left spark objects and sets their sparks components to loop.
    /// </summary>
    public virtual void setSparks()
    {
        SparksRight.active = true;
        ((sparks)SparksRight.GetComponent(typeof(sparks))).loop = true;
        SparksLeft.active = true;
        ((sparks)SparksLeft.GetComponent(typeof(sparks))).loop = true;
    }
}
