/*
 * Undead enemy that, after a spawn delay, walks toward the player and re-aims whenever
 * directionTimer runs out, while its own gravity pulls it down. The spawner calls SetNumber, which
 * derives colour, size, speed and re-aim interval from the spawn index. A whack, or peaceful being
 * set, makes it peaceful: it stops walking and its kill hitbox is turned off. Interacting starts
 * one of two dialogs depending on that state.
 */
using UnityEngine;

public class UndeadMonster : Whackable, Interactable
{
    public float speedBase = 1, speedIncrease = 0.5f;
    public GameObject model;
    public GameObject killHitbox;
    public float gravity = 2;
    public Dialog dialogNotPeaceful;
    public Dialog dialogPeaceful;
    public AudioGroup sfxMoan;
    public bool peaceful;

    private Timer spawnTimer = new Timer(150), directionTimer = new Timer(27), dryBonesTimer = new Timer(180), moanTimer = new Timer(150);
    private int number;
    private CharacterController cc;
    private Vector3 direction;
    private Vector3 targetDirection;

    public void SetNumber(int number)
    {
        this.number = number;
        // Higher numbers re-aim sooner: number 0 resets with 40, and number 20 or more with 20.
        directionTimer.Reset(40 - Mathf.Clamp(number, 0, 20));
        // Red rises and green falls as number grows: 0 gives (0.5, 0.75, 0.5) and 12 gives (0.625,
        // 0.625, 0.5).
        float color = (number) / 24f;
        GetComponentInChildren<Tint>().tint = new Color(0.5f + color/4f, 0.5f + (1f-color)/4f, 0.5f);
        GetComponentInChildren<Tint>().Apply();

        // Number 0 is 0.64 scale, 16 is 1.14, and 44 or more caps at 2.
        float scale = Mathf.Clamp(0.64f + number / 32f, 0.64f, 2f);
        transform.localScale = new Vector3(scale, scale, scale);

        // A random speed in 0.95..1.05 keeps monsters' animations out of step with each other.
        GetComponentInChildren<Animator>().speed = 0.95f + (Random.value/10);
    }

    private void Start()
    {
        cc = GetComponent<CharacterController>();
        // When spawned, Start runs after SetNumber, so direction begins already facing the player.
        spawnTimer.Reset();
        SetDirection();
        direction = targetDirection;

        if (peaceful)
        {
            MakePeaceful();
        }
    }

    void Update()
    {
        spawnTimer.Update();
        directionTimer.Update();
        dryBonesTimer.Update();
        moanTimer.Update();
        // Walking needs the spawn delay and the dry-bones delay over, no cutscene and not
        // peaceful.
        if (!spawnTimer.Active() && !dryBonesTimer.Active() && !GlobalHub.Instance.CutsceneActive() && !peaceful)
        {
            // Speed grows linearly with number: with base 1 and increase 0.5, number 4 moves at 1
            // × (1 + 2) = 3 units per second.
            float actSpeed = speedBase * (1 + (speedIncrease * number));
            cc.Move((Time.deltaTime * direction) * actSpeed);

            if (!directionTimer.Active())
            {
                SetDirection();
                directionTimer.Reset();
            }
            // Turns ease in at rate 5 per second, and the model faces the current direction.
            direction = Vector3.Lerp(direction, targetDirection, Time.deltaTime * 5);
            model.transform.LookAt(transform.position + direction);
        }
        // The kill hitbox switches on once, on the frame the spawn delay ends, unless the monster
        // is already peaceful.
        if (spawnTimer.JustDeactivated() && !peaceful)
        {
            killHitbox.SetActive(true);
        }
        if (!moanTimer.Active())
        {
            sfxMoan.Play();
            // The next moan is scheduled a random 150 to 300 timer units away.
            moanTimer.Reset(150 * (1+Random.value));
        }
        // Gravity applies in every state, including when peaceful and during cutscenes.
        cc.Move((Time.deltaTime * Vector3.down) * gravity);
    }

    private void SetDirection()
    {
        // The target is flattened to the horizontal plane; if the two positions coincide,
        // normalized gives zero and the monster stands still.
        targetDirection = GlobalHub.Instance.player.transform.position - transform.position;
        targetDirection.y = 0;
        targetDirection = targetDirection.normalized;
    }

    /// <summary>
    /// A whack of any type pacifies the monster and is reported as handled.
    /// </summary>
    override protected bool HandleWhack(WhackType type, GameObject source)
    {
        MakePeaceful();
        return true;
    }

    public void MakePeaceful()
    {
        peaceful = true;
        killHitbox.SetActive(false);
        GetComponentInChildren<Animator>().Play("Peaceful");
    }

    public void Interact()
    {
        if (peaceful)
        {
            UIController.Instance.StartDialog(dialogPeaceful);
        }
        else
        {
            UIController.Instance.StartDialog(dialogNotPeaceful);
        }

    }
}
