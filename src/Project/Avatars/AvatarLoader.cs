/*
 * Instantiates the avatar prefab for a difficulty under placeHolder. The prefab is loaded from
 * Resources at "Avatars/<avatarName>/<Easy|Normal|Hard>/<avatarName>". The loader then sends
 * OnAvatarLoaded with the prefab's IAvatarModel to the components on its own GameObject. Start can
 * take the app's current difficulty, and SetAvatarMode switches difficulty and reloads.
 */
using UnityEngine;

namespace Project.Avatars
{
	public class AvatarLoader : MonoBehaviour {

		public void SetAvatarMode(DifficultyMode mode)
		{
			avatarType = mode;
			// After DestroyImmediate, Unity's overloaded == treats _avatarObj as null, so the
			// Destroy branch in loadAvatar is skipped.
			DestroyImmediate(_avatarObj);
			loadAvatar();
		}

		//===========================================
		[SerializeField]
		private bool selectCurrentDifficulty = false;

		[SerializeField]
		private DifficultyMode avatarType = DifficultyMode.Normal;

		[SerializeField]
		private string avatarName;

		[SerializeField]
		private GameObject placeHolder;

		private GameObject _avatarObj;

		//===========================================
		void Start ()
		{
			if ( selectCurrentDifficulty )
			{
				avatarType = App.CurrentDifficulty;
			}

			loadAvatar();
		}

		//===========================================
		private void loadAvatar()
		{
			if ( _avatarObj != null )
			{
				Destroy(_avatarObj);
				_avatarObj = null;
			}
			//------------------------------------
			string typeName = "Normal";
			// Any difficulty value outside these three cases keeps the "Normal" folder.
			switch ( avatarType )
			{
				case DifficultyMode.Easy:
					typeName = "Easy";
					break;

				case DifficultyMode.Normal:
					typeName = "Normal";
					break;

				case DifficultyMode.Hard:
					typeName = "Hard";
					break;
			}
			//------------------------------------
			string path = "Avatars/" + avatarName + "/" + typeName + "/" + avatarName;
			GameObject prefab = Resources.Load<GameObject>(path);

			// When the prefab is missing, nothing is instantiated and no message is sent, while
			// any previous avatar has already been removed.
			if ( prefab == null )
			{
				return;
			}

			_avatarObj = NGUITools.AddChild(placeHolder, prefab);
			
			// Only the prefab root is searched, so the message carries null if IAvatarModel sits
			// on a child.
			IAvatarModel avatarModel = _avatarObj.GetComponent(typeof(IAvatarModel)) as IAvatarModel;
			
			// DontRequireReceiver means no error is raised when no component on this GameObject
			// defines OnAvatarLoaded.
			SendMessage("OnAvatarLoaded", avatarModel, SendMessageOptions.DontRequireReceiver);
		}
	}
}
