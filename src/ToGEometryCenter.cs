/*
 * Editor context-menu helpers that create an empty GameObject at the mean of the cached renderers'
 * bounds centers, or at that mean dropped to the lowest bounds bottom. FindRenderers must fill the
 * array first.
 */
using UnityEngine;
using System.Linq;
using System.Linq.Expressions;

public class ToGEometryCenter : MonoBehaviour
{
    [SerializeField]
    private Renderer[] rends;

    [ContextMenu("FindRenderers")]
    void FindRenderers()
    {
        // Picks up renderers on this object itself as well as on its children.
        rends = this.GetComponentsInChildren<Renderer>();
    }

    [ContextMenu("To Center")]
    void ToCenter()
    {
        // Averages each renderer's center, not the combined bounds, so size doesn't weigh in:
        // centers (0,0,0) and (2,4,0) give (1,2,0). An empty array gives NaN.
        var vectors = rends.Select(rend => rend.bounds.center).ToList();

        var x = vectors.Select(c => c.x).Sum() / vectors.Count;
        var y = vectors.Select(c => c.y).Sum() / vectors.Count;
        var z = vectors.Select(c => c.z).Sum() / vectors.Count;

        new GameObject("Pivot").transform.position = new Vector3(x, y, z);
    }

    [ContextMenu("To Down Center")]
    void ToDownCenter()
    {
        var vectors = rends.Select(rend => rend.bounds.center).ToList();

        var x = vectors.Select(c => c.x).Sum() / vectors.Count;
        var y = vectors.Select(c => c.y).Sum() / vectors.Count;
        var z = vectors.Select(c => c.z).Sum() / vectors.Count;

        // Keeps the averaged x and z but sets y to the lowest bottom of any renderer.
        y = Mathf.Min(rends.Select(rend => rend.bounds.min.y).ToArray());

        new GameObject("Down Pivot").transform.position = new Vector3(x, y, z);
    }
}
