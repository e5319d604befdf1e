using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficTurning : MonoBehaviour {

    public float horizontalScrollSpeed = 0.25f;
    public float verticalScrollSpeed = 0.25f;


    public List<Texture> textures;
    private int index;

    private Renderer _renderer;
    [Range(0, 1)]
    public float speed = .1f;

    private bool scroll = true;
    public void Start() {
        _renderer = GetComponent<Renderer>();
        StartCoroutine(PlayEffects());
    }

    /// <summary>
    /// Shows each texture as the emission map for speed seconds, then starts itself again, so the
    /// cycle repeats. With no textures it stops.
    /// </summary>
    public IEnumerator PlayEffects() {
        
        foreach (Texture texture in textures)
        {
            // .material gives this renderer its own copy of the material.
            _renderer.material.SetTexture("_EmissionMap",textures[index++]);
            yield return new WaitForSeconds(speed);
        }
        index = 0;
        if (textures.Count > 0)
            StartCoroutine(PlayEffects());
    }

    public void DoActivateTrigger()
    {
        scroll = !scroll;
    }

}
