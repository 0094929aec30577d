/*
 * Base for one interactive scenario step. Awake hides the contour and glow, runs PrepareToAwake,
 * and disables the component and its collider. StartState works once: it refreshes the
 * InteractableObjectController flash, runs PrepareToStateStart, and re-enables both. Setting
 * IsFinished true schedules FinishState, which shuts input off, runs PrepareToFinish, emits stars
 * and raises OnStateFinished with StateId.
 */
using System;
using System.Collections;
using UnityEngine;

using System.Collections.Generic;
using SmartLocalization;

public abstract class BaseStateController : MonoBehaviour
{
    public delegate void StateFinishHandler(string stateId);
    public event StateFinishHandler OnStateFinished;

    [HideInInspector]
    public Animator animator;

    protected Collider2D _collider;

    protected bool _isFinished = false;
    public virtual bool IsFinished
    {
        get { return _isFinished; }
        set
        {
            // Each true assignment schedules another FinishState after FinishDelay seconds, and
            // setting false does not cancel a call already scheduled.
            _isFinished = value;
            if (_isFinished)
            {
                Invoke("FinishState", FinishDelay);
            }
        }
    }

    protected bool _isSelected = false;
    public virtual bool IsSelected
    {
        get { return _isSelected; }
        set
        {
            _isSelected = value;
        }
    }

    public virtual void GlowFlash()
    {
        if (glowSpriteRenderer != null)
        {
            // Started by name so that StopGlow can end it with StopCoroutine(string), which stops
            // only coroutines started by name.
            StartCoroutine("UpdateFlash");
        }
    }

    /// <summary>
    /// Ramps the glow alpha from 0 to 1 and back, each half taking glowTime seconds (glowTime 1
    /// gives a 2-second flash), and zeroes TipDelta every frame while it runs.
    /// </summary>
    public virtual System.Collections.IEnumerator UpdateFlash()
    {
        float progress = 0f;

        while (progress < 1f)
        {
            progress = Mathf.MoveTowards(progress, 1f, (Time.deltaTime / glowTime));
            Color c = glowSpriteRenderer.color;
            c.a = progress;
            glowSpriteRenderer.color = c;
            ScenarioController.TipDelta = 0f;
            yield return null;
        }
        while (progress > 0f)
        {
            progress = Mathf.MoveTowards(progress, 0f, (Time.deltaTime / glowTime));
            Color c = glowSpriteRenderer.color;
            c.a = progress;
            glowSpriteRenderer.color = c;
            ScenarioController.TipDelta = 0f;
            yield return null;
        }
    }

    public virtual void StopGlow()
    {
        StopCoroutine("UpdateFlash");
        Color c = glowSpriteRenderer.color;
        c.a = 0f;
        glowSpriteRenderer.color = c;
    }

    public float glowTime = 1f;

    public virtual bool IsFlashEnabled
    {
        get { return true; }
    }

    [Range(-1, 1)]
    public float tutorialHandDeltaX = 0;

    [Range(-1, 1)]
    public float tutorialHandDeltaY = 0;

    [HideInInspector]
    public float FinishDelay = 0f;

    public string StateId;

    public SpriteRenderer spriteRenderer, glowSpriteRenderer, tipSpriteRenederer;

    public GameObject Contour;

    private List<SpriteRenderer> innerRenderers = new List<SpriteRenderer>();

    [HideInInspector]
    public bool isPrioritized = false;

    public virtual SpriteRenderer GetActiveSpriteRenderer()
    {
        return spriteRenderer;
    }

    void Awake()
    {
        // PrepareToAwake runs before animator and _collider are fetched below, so overrides cannot
        // rely on those fields.
        PrepareToAwake();
        if (Contour != null)
        {
            Contour.SetActive(false);
        }
        this.enabled = false;
        animator = this.GetComponent<Animator>();
        _collider = this.GetComponent<Collider2D>();

        if (_collider != null)
        {
            _collider.enabled = false;
        }

        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>();
        SpriteRenderer _renderer = GetComponent<SpriteRenderer>();

        innerRenderers = new List<SpriteRenderer>(renderers);
        innerRenderers.Add(_renderer);

        if (glowSpriteRenderer != null)
        {
            var c = glowSpriteRenderer.color;
            c.a = 0f;
            glowSpriteRenderer.color = c;
        }
    }

    /// <summary>
    /// Call repeatedly: each call lowers the highest alpha by speed and sets every renderer at or
    /// above that value to white at it. Alphas 1 and 0.3 with speed 0.1 give 0.9 and 0.3. Returns
    /// true once the result reaches 0.
    /// </summary>
    public bool HideInnerRenderers(float speed)
    {
        float max = innerRenderers[0].color.a;
        foreach (SpriteRenderer renderer in innerRenderers)
        {
            if (max < renderer.color.a)
            {
                max = renderer.color.a;
            }
        }
        float alpha = Mathf.MoveTowards(max, 0, speed);

        foreach (SpriteRenderer renderer in innerRenderers)
        {
            if (renderer.color.a >= alpha)
            {
                renderer.color = new Color(1f, 1f, 1f, alpha);
            }
        }

        if (alpha <= 0f)
        {
            return true;
        }
        return false;
    }

    private bool _isStarted = false;

    /// <summary>
    /// Returns true only on the first call; later calls change nothing.
    /// </summary>
    public bool StartState()
    {
        if (!_isStarted)
        {
            _isStarted = true;
            var interactableObject = GetInteractableObject();
            if (interactableObject != null)
            {
                interactableObject.ReinitFlash(GetActiveSpriteRenderer());
            }
            PrepareToStateStart();
            this.enabled = true;
            if (_collider != null)
            {
                _collider.enabled = true;
            }
            return true;
        }
        return false;
    }

    public virtual void FinishState()
    {
        ScenarioController.TipDelta = 0f;
        if (_collider != null)
        {
            _collider.enabled = false;
        }
        PrepareToFinish();
        // FxManager's Emit also plays a tap sound, whether or not the particle system exists.
        FxManager.GetInstance().Emit("stars", transform.position, 25);
        FinishStateEvent();
    }

    public void FinishStateEvent()
    {
        if (OnStateFinished != null)
        {
            OnStateFinished(StateId);
        }
    }

    public virtual Sprite GetSprite()
    {
        if (tipSpriteRenederer != null)
        {
            return tipSpriteRenederer.sprite;
        }
        return spriteRenderer.sprite;
    }

    /// <summary>
    /// Sets the field rather than the property, so FinishState is never scheduled and
    /// OnStateFinished is not raised.
    /// </summary>
    public void EarlyDisable()
    {
        UnityEngine.Debug.Log("Early disable " + StateId);
        _isFinished = true;
        if (_collider != null)
        {
            _collider.enabled = false;
        }
        this.enabled = false;
    }

    public void FinishFromAnimator()
    {
        // Goes through the property, so an override such as the drag controller's applies.
        IsFinished = true;
    }

    public InteractableObjectController GetInteractableObject()
    {
        return GetComponent<InteractableObjectController>();
    }


    public abstract void PrepareToFinish();

    public abstract void PrepareToStateStart();

    public abstract void PrepareToAwake();
}
