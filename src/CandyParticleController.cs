/*
 * Moves a label by a vertical offset and sets its alpha, hiding the label once alpha is zero or
 * below, and plays a particle system on request.
 */
using UnityEngine;

public class CandyParticleController : MonoBehaviour
{
    [SerializeField]
    private UILabel label;

    [SerializeField]
    private ParticleSystem particleSystem;

    public void SetLabelSettings(float alpha, float dy)
    {
        label.transform.position += new Vector3(0f, dy, 0f);
        label.alpha = alpha;
        if (alpha <= 0f)
        {
            label.gameObject.SetActive(false);
        }
    }

    public void EmitParticles()
    {
        particleSystem.Play();
    }
}
