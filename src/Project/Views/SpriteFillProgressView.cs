/*
 * Copies the stored progress every frame into the fill amount of a UISprite and/or UITexture on
 * the same GameObject. Both components are looked up once at Start.
 */
using UnityEngine;

namespace Project.Views
{
    using Progresses;

    public class SpriteFillProgressView : ProgressView
    {


        UISprite sprite;
		UITexture tex;
        void Start()
        {
			sprite = GetComponent<UISprite>();
			tex = GetComponent<UITexture>();
        }

        void Update()
        {
            if(sprite != null)
			{
				sprite.fillAmount = GetProgress();
			}
			if(tex != null)
			{
				tex.fillAmount = GetProgress();
			}
		}
	}
}
