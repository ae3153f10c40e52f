/*
 * Holds a 2D body still as kinematic, then lets it fall once DropAfterTime seconds pass, showing a
 * countdown digit sprite in the meantime. Start schedules DropNow by name with Invoke, and Update
 * picks the sprite from the seconds left until DropNow clears Counting.
 */
using UnityEngine;

public class DropAfterSomeTime : MonoBehaviour
{
	public float DropAfterTime;

	public SpriteRenderer sr;

	public Sprite _1;
	public Sprite _2;
	public Sprite _3;
	public Sprite _4;
	public Sprite _5;
	public Sprite _6;
	public Sprite _7;
	public Sprite _8;
	public Sprite _9;
	public Sprite _10;
	public Sprite _0;


	float CurrentTime;

	bool Counting = true;

	[SerializeField] Rigidbody2D rb;


    // Start is called before the first frame update
    void Start()
    {
	    // Replaces any renderer assigned in the inspector; rb must still be set in the inspector.
	    sr = gameObject.GetComponent<SpriteRenderer>();
	    rb.isKinematic = true;
	    

	    
	    Invoke("DropNow",DropAfterTime);

    }

    // Update is called once per frame
    void Update()
    {

	    if (Counting)
	    {
		    CurrentTime += Time.deltaTime;

		    // Each band is open at both ends: with DropAfterTime 5 and 2.3 s elapsed, 2.7 s remain
		    // and _3 shows; at exactly 3.0 s left, or above 10 s, no band matches and the sprite
		    // stays unchanged.
		    if (DropAfterTime - CurrentTime > 9 && DropAfterTime - CurrentTime < 10)
		    {
			    sr.sprite = _10;
		    }


		    if (DropAfterTime - CurrentTime > 8 && DropAfterTime - CurrentTime < 9)
		    {
			    sr.sprite = _9;
		    }

		    if (DropAfterTime - CurrentTime > 7 && DropAfterTime - CurrentTime < 8)
		    {
			    sr.sprite = _8;
		    }
		    if (DropAfterTime - CurrentTime > 6 && DropAfterTime - CurrentTime < 7)
		    {
			    sr.sprite = _7;
		    }
		    if (DropAfterTime - CurrentTime > 5 && DropAfterTime - CurrentTime < 6)
		    {
			    sr.sprite = _6;
		    }
		    if (DropAfterTime - CurrentTime > 4 && DropAfterTime - CurrentTime < 5)
		    {
			    sr.sprite = _5;
		    }
		    if (DropAfterTime - CurrentTime > 3 && DropAfterTime - CurrentTime < 4)
		    {
			    sr.sprite = _4;
		    }
		    if (DropAfterTime - CurrentTime > 2 && DropAfterTime - CurrentTime < 3)
		    {
			    sr.sprite = _3;
		    }
		    if (DropAfterTime - CurrentTime > 1 && DropAfterTime - CurrentTime < 2)
		    {
			    sr.sprite = _2;
		    }
		    if (DropAfterTime - CurrentTime > 0 && DropAfterTime - CurrentTime < 1)
		    {
			    sr.sprite = _1;
		    }

		    if (DropAfterTime - CurrentTime < 0)
		    {
			    sr.sprite = _0;
		    }
		    
		    
		    
		    
		    

		    

	    }

    }

    void DropNow()
    {
	    // Stops the countdown so the sprite no longer changes once the body is released.
	    Counting = false;
	    
	    rb.isKinematic = false;
	    

	    
	        
    }
    
}
