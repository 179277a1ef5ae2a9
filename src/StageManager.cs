using UnityEngine;

/// <summary>
/// Each scene's stage holder. On Start it selects the saved stage, so the title's play button and
/// colours follow it. The jump key charges a jump of its player: the longer it is held, the higher
/// the player jumps, up to maxJump, and gravity brings it back to the ground.
/// </summary>
public class StageManager : MonoBehaviour
{
    public static StageManager Instance { get; private set; }

    public Transform player = null;
    public float minJump = 4f;
    public float chargeSpeed = 8f;
    public float maxJump = 12f;
    public float gravity = 30f;

    private bool isCharging = false;
    private float chargeTime = 0f;
    private bool isJumping = false;
    private float velocity = 0f;
    private float groundY = 0f;

    private void Awake()
    {
        Instance = this;
    }

    private void OnEnable()
    {
        GameManager.OpenStageCallback += this.OpenStage;
    }

    private void OnDisable()
    {
        GameManager.OpenStageCallback -= this.OpenStage;
    }

    private void Start()
    {
        GameManager.Instance.ChangeStage(GameManager.Instance.GetStageIndex() + 1);
    }

    /// <summary>
    /// A stage unlocked after its ad is selected again, so the title shows it as open.
    /// </summary>
    private void OpenStage(int stage)
    {
        GameManager.Instance.ChangeStage(stage);
    }

    private void Update()
    {
        if (this.isCharging)
        {
            this.chargeTime += Time.deltaTime;
        }

        if (this.isJumping && this.player != null)
        {
            this.velocity -= this.gravity * Time.deltaTime;
            Vector3 pos = this.player.localPosition;
            pos.y += this.velocity * Time.deltaTime;
            if (pos.y <= this.groundY)
            {
                pos.y = this.groundY;
                this.isJumping = false;
            }
            this.player.localPosition = pos;
        }
    }

    public void JumpKey()
    {
        this.isCharging = true;
        this.chargeTime = 0f;
    }

    public void JumpKeyUp()
    {
        if (!this.isCharging)
            return;
        this.isCharging = false;

        if (this.isJumping || this.player == null)
            return;

        this.groundY = this.player.localPosition.y;
        this.velocity = Mathf.Min(this.minJump + this.chargeTime * this.chargeSpeed, this.maxJump);
        this.isJumping = true;
    }
}
