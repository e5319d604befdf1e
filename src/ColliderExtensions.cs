using UnityEngine;

public static class ColliderExtensions
{
    /// <summary>
    /// True while the collider's world bounds are at least partly inside the camera's view.
    /// </summary>
    public static bool IsVisibleFrom(this Collider collider, Camera camera)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, collider.bounds);
    }
}
