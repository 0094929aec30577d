using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    [HideInInspector]
    public SpriteRenderer spriteRenderer;
    public Camera MainCamera;

    void Start()
    {
        ResizeCamera();
    }

    void Update()
    {
    }

    /// <summary>
    /// OnValidate runs in the editor when inspector values change, so the camera is refitted
    /// without entering play mode.
    /// </summary>
    void OnValidate()
    {
        ResizeCamera();
    }

    private void ResizeCamera()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null && MainCamera != null)
        {
            //Размер отображаемой части по высоте (если бок экрана по высоте меньше бока заднего фона)
            //Размер при соотношении экрана 4:3 (взять ширину заднего фона и умножить на 0,75)
            //Размер при соотношении экрана 16:9 (взять ширину заднего фона и умножить на 0,5625)

            //Размер стола при соотношении экрана 4:3
            //Размер 3/4 от половины размера стола минус 0.45 единицы
            //Расчет размеров стола
            this.spriteRenderer = spriteRenderer;

            // z1 is the half-height that shows the full sprite width at the current screen ratio.
            // z2 is the same for 16:9, and v is the 4:3 table half-height.
            float z1 = spriteRenderer.sprite.bounds.size.x * (Screen.height / (float)Screen.width) / 2;
            float z2 = spriteRenderer.sprite.bounds.size.x * 0.5625f / 2;
            float v = (spriteRenderer.sprite.bounds.size.x * 3 / 4) / 2 - 0.45f;

            float a = ((spriteRenderer.sprite.bounds.size.x / 2) - (v * 4 / 3));
            float b = (v - z2);
            float d = v * 4 / 3;
            float h = z2;
            float aspect = MainCamera.aspect;

            float m = b / a;
            float f = (spriteRenderer.sprite.bounds.size.x / 2) - d;
            float p = ((f - aspect * h + d) / (1 / m + aspect));
            // For a sprite width of 20: z2 = 5.625 and v = 7.05. The caps keep the view within the
            // sprite's height and, at screen aspect, within its width.
            float z3 = Mathf.Min((z2 + p), spriteRenderer.sprite.bounds.size.y / 2);

            z3 = Mathf.Min(z3, z1);
            MainCamera.orthographicSize = z3;
        }
    }
}
