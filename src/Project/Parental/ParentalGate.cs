/*
 * A persistent single-instance component that makes the user answer a quiz before an action goes
 * ahead. ShowGate asks the goal component on the same object for a question and nine answers and
 * shuffles them. It then runs a coroutine that marks the gate as showing, fires OnActivate(true)
 * and can spawn a blocking object. The coroutine waits until a button sets the close request.
 * While the gate is showing, OnGUI draws a dimming mask and a window with a 3×3 answer grid. When
 * the wait ends, the handler gets the goal's verdict and OnActivate(false) follows. With no
 * instance at all, ShowGate passes true to the handler at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Project.Parental
{
    public class ParentalGate : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; ShowGate and Visible read it.
        /// </summary>
        private static ParentalGate _instance = null;
            
        [SerializeField] GUISkin skin;
        [SerializeField] private string caption = "Ask your parents!";
        [SerializeField] private string description = "Parental permission is required to continue.";
        [SerializeField] private bool showMask = true;
        
        [SerializeField] [Range(0.5f, 1.5f)] float windowScale = 1.0f;
            
		[SerializeField] GameObject blockPrefab;

        /// <summary>
        /// Raised with true when the gate opens and with false after it has closed and cleaned up;
        /// ParentalGateBlocker listens to it.
        /// </summary>
        public static System.Action<bool> OnActivate;

        /// <summary>
        /// Nine slots drawn as three rows of three, where slot j + i * 3 is row i, column j.
        /// </summary>
        private string[] _answers = new string[3*3];
        private string _question = string.Empty;
        private string _userAnswer = string.Empty;
        
        Color _maskColor = Color.black;
        Texture2D m_maskTexture;

        private IParentalGateGoal _goal;

        private bool _showing = false;
        /// <summary>
        /// Set from the GUI by SetAnswer and polled once per frame by ShowGateUI.
        /// </summary>
        private bool _closeRequest = false;
        
        float windowW;
        float windowH;

        public static bool Visible
        {
            get
            {
                return (null != _instance) && (_instance._showing);
            }
        }
        
		private void Awake()
        {			
            // A duplicate destroys only its own component and leaves its GameObject in place.
            if (null != _instance && _instance != this)
            {
                Destroy(this);
                return;
            }
            
            _instance = this;
            DontDestroyOnLoad(this);
            
            m_maskTexture = new Texture2D(2, 2);
            m_maskTexture.SetPixels(new Color[] { _maskColor, _maskColor, _maskColor, _maskColor });
            
            // The texture is filled while the colour is still opaque black. The lowered alpha
            // applies only to the GUI tint, so the mask is drawn at 60% opacity.
            _maskColor.a = 0.6f;
        }

		void OnDestroy() {
			
			Destroy(m_maskTexture);
			
			if (_instance == this)
            {
                _instance = null;
            }
		}
		
        private void Start()
        {
            // The goal is looked up on the same GameObject. Without one, GenerateNewGoal returns
            // false, the gate never opens, and the handler is not called.
            _goal = GetComponent(typeof(IParentalGateGoal)) as IParentalGateGoal;
        }

        private bool GenerateNewGoal()
        {
            if (null == _goal)
            {
                return false;
            }

            _goal.Generate();
            
            // Nine answers are requested, one for each cell of the grid.
            _answers = _goal.GetAnswers(9);
            _question = _goal.GetQuestion();

            Shuffle(_answers);
            
            return true;
        }
        
        private void InternalShowGate(Action<bool> handler)
        {
			
            // While a gate is open, further requests are dropped and their handlers are not
            // called.
            if (_showing) return;

            if (!GenerateNewGoal()) return;
            
            StartCoroutine(ShowGateUI(handler));
        }

        /// <summary>
        /// Walks from the last position to the first, swapping each position with an index drawn
        /// from the whole array.
        /// </summary>
        private void Shuffle(string[] array)
        {
            System.Random rng = new System.Random();
            int start = array.Length;
            int n  = start;
            while (n > 0)
            {
                int k  = rng.Next(start);
                --n;
                string value  = array[n];
                array[n] = array[k];
                array[k] = value;
            }
        }

        private void OnGUI()
        {
            if (!_showing) return;
            
            if (null == _goal) return;

            // The layout is authored for 1024×768, so a 2048×1536 screen gives scale factors of 2
            // and 2.
            float scaleW = (float)Screen.width / 1024.0f;
            float scaleH = (float)Screen.height / 768.0f;

            if (null != skin)
            {
                GUI.skin = skin;
            }

            // This first matrix stretches unevenly, so the mask covers the whole screen.
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleW, scaleH, 1.0f)); 
            GUI.depth = -1000; 

            // Mask
            if (showMask)
            {
                GUI.color = _maskColor;
                GUI.DrawTexture(new Rect(0, 0, 1024, 768), m_maskTexture, ScaleMode.StretchToFill, false);               
            }

            // Window
            windowW = 682.6667f;
            windowH = 512.0f;

            Vector3 pos = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);

            // The window is scaled evenly by the smaller factor so it keeps its shape and fits on
            // screen. For example, at 1920×1080 the factors are 1.875 and 1.40625, so 1.40625 ×
            // windowScale is used around the screen centre.
            if (scaleH < scaleW)
            {
                GUI.matrix = Matrix4x4.TRS(pos, Quaternion.identity, new Vector3(scaleH * windowScale, scaleH * windowScale, 1.0f));
            }
            else
            {
                GUI.matrix = Matrix4x4.TRS(pos, Quaternion.identity, new Vector3(scaleW * windowScale, scaleW * windowScale, 1.0f));
            }

            GUI.color = Color.white;

            // The rect is centred on the origin because the matrix already moves the origin to the
            // screen centre.
            Rect rect = new Rect(-windowW * 0.5f, -windowH * 0.5f, windowW, windowH);
            GUIStyle windowStyle = new GUIStyle ("window");
            
            GUI.ModalWindow(100 + GetInstanceID(), rect, DrawWindowGUI, string.Empty, windowStyle);

        }

        private void DrawWindowGUI(int id)
        {              	
			
            GUIStyle closeButtonStyle = new GUIStyle ("closeButton");
            
            Texture2D closeBackground = closeButtonStyle.normal.background;
            // The close button sits at the window's top-right corner and takes its size from its
            // background texture. With no background texture it is not drawn.
            Rect closeButtonStyleRect = (null != closeBackground) ? new Rect(windowW - closeBackground.width, 0f, closeBackground.width, closeBackground.height) : new Rect();

            if (null != closeBackground && GUI.Button(closeButtonStyleRect, string.Empty, closeButtonStyle))
            {
                // Closing submits an empty answer, and the goal's CheckAnswer decides the result.
                SetAnswer(string.Empty);
            }			
			
            GUIStyle captionStyle = new GUIStyle ("captionLabel");
            GUIStyle descriptionStyle = new GUIStyle ("descriptionLabel");
            GUIStyle buttonStyle = new GUIStyle ("button");
            GUIStyle questionStyle = new GUIStyle ("questionLabel");
            
            GUILayout.Label(caption, captionStyle);                        

            GUILayout.Label(description, descriptionStyle);

            GUILayout.FlexibleSpace();
            GUILayout.Label(_question, questionStyle);
            
            GUILayout.FlexibleSpace();
            
            for (int i = 0; i < 3; ++i)
            {
                GUILayout.BeginHorizontal();

                for (int j = 0; j < 3; ++j)
                {
                    if (GUILayout.Button(_answers[j + i * 3], buttonStyle))
                    {
                        SetAnswer(_answers[j + i * 3]);
                    }
                }

                GUILayout.EndHorizontal();
            }
            
        }

        private void SetAnswer(string answer)
        {            
            _userAnswer = answer;
            _closeRequest = true;
        }

        private IEnumerator ShowGateUI(Action<bool> handler)
        {
            _showing = true;
            _closeRequest = false;
            
            if(null != OnActivate)
                OnActivate(true);
            
			GameObject block = null;
			
			if (null != blockPrefab)
			{
				block = Instantiate(blockPrefab) as GameObject;
			}
			
            while(!_closeRequest)
            {
                yield return null;
            }
			
            if (null != handler)
            {
                // The handler runs while _showing is still true, so a ShowGate call made from
                // inside the handler is ignored.
                handler(_goal.CheckAnswer(_userAnswer));
            }
            
            // The block and the showing state are kept for one more frame before cleanup.
            yield return null;
			
			if (null != block)
			{
				Destroy(block);
			}

            if(null != OnActivate)
                OnActivate(false);
            
            _showing = false;
        }
		
        public static void ShowGate(Action<bool> handler)
        {      
            // No gate exists, so the action is allowed straight away.
            if (null == _instance)
            {
                if (null != handler)
                {
                    handler(true);
                }
                return;
            }
            
            _instance.InternalShowGate(handler);
        }
    }
}
