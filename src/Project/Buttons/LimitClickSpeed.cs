using UnityEngine;

namespace Project.Buttons
{
	public class LimitClickSpeed : MonoBehaviour
	{
		
		[Header("Delay Options")]
		[SerializeField]
		/** How many time actions might occur per second*/
		private float clicksPerSeconds = 1;
		float next_time;
		float deltaTime_novwinput;
		Collider _col;
		Collider2D _col2D;

		// Use this for initialization
		void Start ()
		{
			// A zero or negative rate falls back to one click per second.
			if (clicksPerSeconds <= 0)
				clicksPerSeconds = 1;
			// For example, 2 clicks per second gives a 0.5 s cooldown.
			deltaTime_novwinput = 1 / (float)clicksPerSeconds;
			_col = collider;
			
			_col2D = collider2D;
		}
	
		// Update is called once per frame
		void Update ()
		{
			// Disabling the colliders keeps NGUI from delivering clicks until the cooldown ends.
			// Real time keeps counting while timeScale is 0.
			var noCooldown = next_time < Time.realtimeSinceStartup;
			if (_col)
				_col.enabled = noCooldown;
			if (_col2D)
				_col2D.enabled = noCooldown;
		}

	
		void OnClick ()
		{
			
			next_time = Time.realtimeSinceStartup + deltaTime_novwinput; 
			
		}
	

	}

}
