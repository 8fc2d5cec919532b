/*
 * Keeps a marker for an AI_Range holder and draws its range as a gizmo arc around the holder.
 * Start records the colour and creates hidden helper transforms; every second LateUpdate moves the
 * marker and turns the left and right anchors ±angleView/2. With a parentTransform, a hidden
 * target child of it sets the facing and the marker stays runtimeDistance ahead of the holder.
 */
using UnityEngine;


[AddComponentMenu("Antares/AI Enemy Forces/Range/Markers")]
[ExecuteInEditMode]
public class AI_RangeMarker : MonoBehaviour
{
    public AI_Range holder;
    public Color color, colorBack;
    public float radius;
    public enum Axis { X, Y, Z }
    public float angleView = 360;
    public Transform parentTransform;
    public Axis parentTransformLookAtAxis = Axis.Z;
    public string zoneName;
    public float runtimeDistance;

    public Transform anchorLeft, anchorRight;
    public Transform anchorTarget;
    private Transform _target;

    private bool _lastUpdate = false;


    private void Start()
    {
        colorBack = color;
        CreateAnchor();
    }


    private void CreateAnchor()
    {
        anchorLeft = new GameObject("Anchore Left_" + zoneName).transform;
        anchorRight = new GameObject("Anchore Right_" + zoneName).transform;
        anchorLeft.hideFlags = anchorRight.hideFlags = HideFlags.HideInHierarchy;

        anchorTarget = new GameObject("Anchor Target").transform;
        anchorTarget.gameObject.hideFlags = HideFlags.HideInHierarchy;

        anchorTarget.position = anchorLeft.position = anchorRight.position = holder.transform.position;

        // Without parentTransform the distance comes from the object's own parent, which must
        // exist.
        if (!parentTransform)
        {
            runtimeDistance = Vector3.Distance(transform.position, transform.parent.position);
        }
        else
        {
            _target = new GameObject("_parent").transform;
            _target.position = parentTransform.position;
            runtimeDistance = Vector3.Distance(transform.position, parentTransform.position);

            // The target is pushed runtimeDistance along the chosen local axis of parentTransform,
            // then parented to it so it follows that transform's moves and turns.
            switch (parentTransformLookAtAxis)
            {
                case Axis.X:
                    _target.Translate(new Vector3(runtimeDistance, 0, 0), parentTransform);
                    break;
                case Axis.Y:
                    _target.Translate(new Vector3(0, runtimeDistance, 0), parentTransform);
                    break;
                case Axis.Z:
                    _target.Translate(new Vector3(0, 0, runtimeDistance), parentTransform);
                    break;
            }

            _target.hideFlags = HideFlags.HideInHierarchy | HideFlags.DontSave | HideFlags.NotEditable;

            _target.parent = parentTransform;
        }
    }

    private void OnDestroy()
    {
        // _target is null when no parentTransform was set; the check skips it.
        foreach (Transform anchor in new[] { anchorLeft, anchorRight, anchorTarget, _target })
        {
            if (!anchor) continue;
            if (Application.isEditor) DestroyImmediate(anchor.gameObject);
            else Destroy(anchor.gameObject);
        }
    }

    private void LateUpdate()
    {
        // Flips each frame, so the position update runs on every second LateUpdate.
        if (_lastUpdate)
        {
            UpdatePosition();
        }
        _lastUpdate = !_lastUpdate;
    }
    
    private void UpdatePosition()
    {
        anchorTarget.position = anchorLeft.position = anchorRight.position = holder.transform.position;

        if (parentTransform != null)
        {
            transform.position = holder.transform.position;

            // Aiming at a point at the marker's own height turns it about the vertical only.
            transform.LookAt(new Vector3(_target.position.x, transform.position.y, _target.position.z));

            anchorLeft.rotation = anchorRight.rotation = transform.rotation;

            // Once turned toward the target, the marker moves runtimeDistance along its own
            // forward axis and is reattached to the holder at that world position.
            transform.parent = null;

            transform.Translate(new Vector3(0, 0, runtimeDistance), Space.Self);

            transform.parent = holder.transform;

            // Example: angleView 90 turns the left anchor −45° and the right +45° about Y.
            anchorLeft.Rotate(0, -angleView * 0.5F, 0);
            anchorRight.Rotate(0, angleView * 0.5F, 0);
        }
        else
        {
            anchorLeft.rotation = anchorRight.rotation = holder.transform.rotation;
            anchorLeft.Rotate(0, -angleView * 0.5F, 0);
            anchorRight.Rotate(0, angleView * 0.5F, 0);
        }
    }
    private void DrawRing()
    {
        if (Application.isPlaying)
            UpdatePosition();

        // Each step turns 5°, so angleView/10 steps per side, rounded up by the < test, cover half
        // the view on each side: 360 gives 36 steps, 180° each way; 95 gives 10 steps, 50° each
        // way.
        float div5 = angleView * 0.1f;
        Transform conLeft = new GameObject("cond").transform;
        Transform conCondAnchor = new GameObject("condAnchor").transform;
        conLeft.position = transform.position;
        conCondAnchor.position = holder.transform.position;
        // conLeft hangs off an anchor at the holder facing the marker, so rotating the anchor
        // swings conLeft around the holder at the marker's distance.
        conCondAnchor.LookAt(conLeft);
        conLeft.parent = conCondAnchor;

        Quaternion startRot = conCondAnchor.rotation;
        for (int i = 0; i < div5; i++)
        {
            Vector3 startPos = conLeft.position;
            conCondAnchor.Rotate(Vector3.up, 5);
            Gizmos.DrawLine(startPos, conLeft.position);
        }
        Gizmos.DrawLine(conCondAnchor.position, conLeft.position);

        conCondAnchor.rotation = startRot;
        for (int i = 0; i < div5; i++)
        {
            Vector3 startPos = conLeft.position;
            conCondAnchor.Rotate(Vector3.up, -5);
            Gizmos.DrawLine(startPos, conLeft.position);
        }
        Gizmos.DrawLine(conCondAnchor.position, conLeft.position);

        // Destroying the anchor also removes its child conLeft.
        DestroyImmediate(conCondAnchor.gameObject);
    }

    private void OnDrawGizmosSelected()
    {
        // A marker whose holder is gone removes itself.
        if (holder == null)
        {
            if (Application.isEditor) DestroyImmediate(gameObject);
            else Destroy(gameObject);
            return;
        }

        if (!holder.showRings)
            return;

        Gizmos.color = color;
        Gizmos.DrawSphere(transform.position, 0.075f);
        Gizmos.DrawWireSphere(transform.position, 0.1f);

        Gizmos.DrawLine(holder.transform.position, transform.position);
        DrawRing();
        Gizmos.color = Color.white;
    }
}
