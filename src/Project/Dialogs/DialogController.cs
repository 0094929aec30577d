using UnityEngine;

namespace Project.Dialogs
{
	public class DialogController : MonoBehaviour
	{
		private const float OPEN_TIME = 0.3f;
		private const float CLOSE_TIME = 0.2f;

		public GameObject content;
        public GameObject[] elements;

		private IDialogContext _context = new DialogContext();
		private bool _playSound = false;
		void Awake()
		{			
		}

		// Use this for initialization
		void Start()
		{
			if (content == null)
			{
				content = new GameObject("Content");
				content.transform.parent = transform;
			}
			_context.ModalResult = ModalResultEnum.None;
			_context.InitDialog(content);

            content.transform.localScale = Vector3.one * 0.5f;
            LeanTween.scale(content, Vector3.one, DialogController.OPEN_TIME).setEase(LeanTweenType.easeSpring);

            if (elements != null)
            {
                foreach (var element in elements)
                {
                    element.transform.localScale = Vector3.one * 0.5f;
                    LeanTween.scale(element, Vector3.one, DialogController.OPEN_TIME).setEase(LeanTweenType.easeSpring);
                }
            }
		}
		
		public void SoundInit(bool soundOn)
		{	
			if (soundOn) {
				SoundManager.Instance.PlaySound("dialogAppear",false, false, false, 1.0f);
			}		
			_playSound = soundOn;
		}

		// Update is called once per frame
		void Update()
		{
			if (_context != null && _context.ModalResult != ModalResultEnum.None)
			{
				internalClose();
			}
		}

		void OnEnable()
		{
			Dialog.EnterDialogMode();
		}

		void OnDisable()
		{
			Dialog.ExitDialogMode();
		}

		public void SetContext(IDialogContext context)
		{
			if (context == null)
			{
				return;
			}
			_context = context;
		}

		public void Close(ModalResultEnum result)
		{
			if (_playSound) {
				if (result == ModalResultEnum.Ok) {
					SoundManager.Instance.PlaySound("dialogOk",false, false, false, 1.0f);
				}
				if (result == ModalResultEnum.Cancel) {
					SoundManager.Instance.PlaySound("dialogCancel",false, false, false, 1.0f);
				}
			}
            
            var k = gameObject.GetComponent<DialogSpecialSound>();
            if (k != null)
                k.PlaySpecialSound();
			if (_context != null)
			{
				_context.ModalResult = result;
			}
			internalClose();
		}

		private void internalClose()
		{
			_context = null;
			Destroy(gameObject);
		}

		public static DialogController GetController(GameObject obj)
		{
			if (obj == null)
			{
				return null;
			}

			var result = obj.GetComponent<DialogController>();
			if (result == null)
			{
				result = obj.AddComponent<DialogController>();
			}
			return result;
		}
        
	}
}
