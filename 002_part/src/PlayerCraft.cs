using UnityEngine;

/// <summary>
/// The car of a player, with the blob shadow that follows it on the ground.
/// </summary>
public class PlayerCraft
{
    private Transform mBody;
    private Transform mShadow;

    public PlayerCraft(Transform body, Transform shadow)
    {
        mBody = body;
        mShadow = shadow;
    }

    /// <summary>
    /// Puts the shadow under the car, keeping the shadow's own height.
    /// </summary>
    public void UpdateShadowPos()
    {
        // If either transform is missing or destroyed, nothing moves.
        if (!mBody || !mShadow)
            return;

        // Works in local positions, so x and z match the car only when both share the same parent
        // space.
        Vector3 pos = mBody.localPosition;
        mShadow.localPosition = new Vector3(pos.x, mShadow.localPosition.y, pos.z);
    }
}
