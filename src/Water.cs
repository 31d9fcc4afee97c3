/*
 * Scrolls the renderer's main texture horizontally at scroll_speed units per second of total game
 * time.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	public Renderer rend;
	   public float scroll_speed = 0.5f;
	        
	    void Start() {
	        rend = GetComponent <Renderer>();
	    }
	 
	    void Update() {
	        float offset = Time.time * scroll_speed;
	        rend.material.mainTextureOffset = new Vector2(offset, 0);
	    }
}
