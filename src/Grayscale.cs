/*
 * Custom post-processing effect that draws the frame through a hidden palette shader after the
 * stack, with a blend amount and an optional ramp texture. The settings class holds the values,
 * and the renderer copies them to the shader each time it renders.
 */
using UnityEngine.Rendering.PostProcessing;
using UnityEngine;

[System.Serializable]
[PostProcess(typeof(GrayscaleRenderer), PostProcessEvent.AfterStack, "Custom/PalettePost", true)]
public sealed class Grayscale : PostProcessEffectSettings
{
    [Tooltip("Grayscale effect intensity.")]
    [Range(0f, 1f)]
    public FloatParameter blend = new FloatParameter()
    {
        value = 0.5f
    };
    public TextureParameter ramp = new TextureParameter { value = null };
}

public sealed class GrayscaleRenderer : PostProcessEffectRenderer<Grayscale>
{
    public override void Render(PostProcessRenderContext context)
    {
        var sheet = context.propertySheets.Get(Shader.Find("Hidden/Custom/PalettePost"));
        sheet.properties.SetFloat("_Blend", settings.blend);
        // With no ramp set, _Ramp is simply left unset.
        if(settings.ramp.value != null)
        {
            sheet.properties.SetTexture("_Ramp", settings.ramp);
        }
        context.command.BlitFullscreenTriangle(context.source, context.destination, sheet, 0);
    }
}
