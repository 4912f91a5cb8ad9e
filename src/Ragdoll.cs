/// <summary>
/// Turns a jointed 2D character, whose parts are reached through bodyInfo, into a physics ragdoll
/// under Unity's 2D physics. Every frame Update first asks bodyInfo to update its limbs, then
/// checks for a Space press and calls SetRagdollState(1) on that press. SetRagdollState(1) makes
/// the torso rigidbody dynamic and free to rotate, then writes a fixed minimum and maximum angle
/// onto the HingeJoint2D of each hinged part. PartsSetActive is a separate bulk switch that sets,
/// in one call, whether the hinge joints, kinematic flags and colliders of all listed parts are on.
/// All methods read the same bodyInfo parts, so each part's object must carry the components these
/// calls fetch.
/// </summary>
[System.Serializable]
public class Ragdoll : UnityEngine.MonoBehaviour
{
    private int startDir;

    private int currentDir;

    /// <summary>
    /// Each part's limb is used through Rigidbody2D properties (isKinematic, fixedAngle,
    /// collider2D), and its object is searched for a HingeJoint2D. Update dereferences this every
    /// frame, so it must be assigned before the first Update runs.
    /// </summary>
    public BodyInfo bodyInfo;

    public UnityEngine.GameObject ragdollLeft;

    public UnityEngine.GameObject ragdollRight;

    /// <summary>
    /// Both directions start at -1.
    /// </summary>
    public virtual void Start()
    {
        this.startDir = -1;
        this.currentDir = -1;
    }

    /// <summary>
    /// Only state 1 has an effect; any other value returns with nothing changed. Nothing here
    /// restores the earlier limits, so a repeat call with 1 just writes the same values again.
    /// </summary>
    public virtual void SetRagdollState(int state)
    {
        if (state == 1)
        {
            {
                // JointAngleLimits2D is a struct, so limits is a copy: changing min does nothing
                // until the copy is assigned back to the joint. Each block reads the joint's
                // current limits, changes one end and writes back, so the other end keeps its old
                // value until the next block sets it. A part whose object has no HingeJoint2D
                // makes the cast yield null and the access throw.
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.head.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                // Limits are in degrees; after the next block the head can swing over 17.95 -
                // (-30.3) = 48.25 degrees.
                limits.min = -30.3f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.head.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.head.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 17.95f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.head.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            // Only the torso is made dynamic here: clearing isKinematic lets gravity and joint
            // forces move it, and clearing fixedAngle lets it rotate. The head, limbs and jetpack
            // keep whatever kinematic setting they already had, for example one set by
            // PartsSetActive.
            this.bodyInfo.body.limb.isKinematic = false;
            this.bodyInfo.body.limb.fixedAngle = false;
            {
                // Left and right parts get identical ranges throughout; each shoulder runs from
                // -59.19 to 108 degrees, a span of 167.19 degrees.
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = -59.19f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 108f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = -59.19f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 108f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                // A minimum of 0 means the forearm cannot turn below the joint's reference angle,
                // so it bends to one side only, up to 131.9 degrees.
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.forearmL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = 0f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.forearmL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.forearmL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 131.9f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.forearmL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.forearmR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = 0f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.forearmR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.forearmR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 131.9f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.forearmR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                // Each thigh spans 119.1 - (-17.3) = 136.4 degrees, most of it on the positive
                // side.
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.thighL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = -17.3f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.thighL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.thighL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 119.1f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.thighL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.thighR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = -17.3f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.thighR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.thighR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 119.1f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.thighR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                // The lower leg's range lies mostly on the negative side, -103.1 to 20.9 degrees
                // (124 degrees). This is the opposite side to the forearm's range.
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.legL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = -103.1f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.legL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.legL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 20.9f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.legL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.legR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = -103.1f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.legR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.legR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 20.9f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.legR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                // Each foot spans 50.5 - (-25.4) = 75.9 degrees, the narrowest range after the
                // head.
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.footL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = -25.4f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.footL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.footL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 50.5f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.footL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.footR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.min = -25.4f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.footR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
            {
                UnityEngine.JointAngleLimits2D limits = ((UnityEngine.HingeJoint2D)this.bodyInfo.footR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits;
                limits.max = 50.5f;
                ((UnityEngine.HingeJoint2D)this.bodyInfo.footR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D))).limits = limits;
            }
        }
    }

    /// <summary>
    /// The three flags act independently. hingeState switches 11 hinge joints, which cover every
    /// part except body and jetpack. rigidState and colState each reach 13 parts, including body
    /// and jetpack. For example, (true, false, true) leaves every part dynamic, colliding and
    /// jointed. (false, true, false) leaves every part kinematic, with no collisions and no joint
    /// constraints.
    /// </summary>
    public virtual void PartsSetActive(bool colState, bool rigidState, bool hingeState)
    {
        UnityEngine.Debug.Log("PartsSetActive");
        (((UnityEngine.HingeJoint2D)this.bodyInfo.head.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.shoulderR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.forearmL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.forearmR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.thighL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.thighR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.legL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.legR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.footL.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        (((UnityEngine.HingeJoint2D)this.bodyInfo.footR.limb.GetComponent(typeof(UnityEngine.HingeJoint2D)))).enabled = hingeState;
        // True makes each part kinematic, so gravity, collisions and joints stop moving it; false
        // hands it back to the physics simulation.
        this.bodyInfo.head.limb.isKinematic = rigidState;
        this.bodyInfo.body.limb.isKinematic = rigidState;
        this.bodyInfo.shoulderL.limb.isKinematic = rigidState;
        this.bodyInfo.shoulderR.limb.isKinematic = rigidState;
        this.bodyInfo.forearmL.limb.isKinematic = rigidState;
        this.bodyInfo.forearmR.limb.isKinematic = rigidState;
        this.bodyInfo.thighL.limb.isKinematic = rigidState;
        this.bodyInfo.thighR.limb.isKinematic = rigidState;
        this.bodyInfo.legL.limb.isKinematic = rigidState;
        this.bodyInfo.legR.limb.isKinematic = rigidState;
        this.bodyInfo.footL.limb.isKinematic = rigidState;
        this.bodyInfo.footR.limb.isKinematic = rigidState;
        // The jetpack is toggled with the body parts here, though it has no hinge joint in the
        // list above.
        this.bodyInfo.jetpack.limb.isKinematic = rigidState;
        // False lets the parts pass through other colliders; each part's collider2D must exist or
        // the access throws.
        this.bodyInfo.head.limb.collider2D.enabled = colState;
        this.bodyInfo.body.limb.collider2D.enabled = colState;
        this.bodyInfo.shoulderL.limb.collider2D.enabled = colState;
        this.bodyInfo.shoulderR.limb.collider2D.enabled = colState;
        this.bodyInfo.forearmL.limb.collider2D.enabled = colState;
        this.bodyInfo.forearmR.limb.collider2D.enabled = colState;
        this.bodyInfo.thighL.limb.collider2D.enabled = colState;
        this.bodyInfo.thighR.limb.collider2D.enabled = colState;
        this.bodyInfo.legL.limb.collider2D.enabled = colState;
        this.bodyInfo.legR.limb.collider2D.enabled = colState;
        this.bodyInfo.footL.limb.collider2D.enabled = colState;
        this.bodyInfo.footR.limb.collider2D.enabled = colState;
        this.bodyInfo.jetpack.limb.collider2D.enabled = colState;
    }

    /// <summary>
    /// Limb updating runs before the key check. On the frame Space is pressed, the limbs are
    /// updated first and the ragdoll setup is applied after.
    /// </summary>
    public virtual void Update()
    {
        this.bodyInfo.UpdateLimbs();
        // GetKeyDown is true only on the frame the key goes down, so holding Space calls
        // SetRagdollState once per press, not every frame.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space))
            this.SetRagdollState(1);
    }
}
