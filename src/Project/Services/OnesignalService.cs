using UnityEngine;

namespace Project.Services
{
	public class OnesignalService : MonoBehaviour
	{
		void Start ()
		{

		}
	}
}
