// Stand-in for Unity's post-processing stack (UnityEngine.Rendering.PostProcessing) and its
// CommandBuffer, not the library: only what src/ calls, and a layer that the camera renders each
// frame. Nothing is drawn; a blit records its source, shader and properties on the destination.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Rendering.PostProcessing;

namespace UnityEngine.Rendering
{
    public class CommandBuffer
    {
        /// <summary>
        /// The pass argument is ignored here, while the library draws with that pass of the sheet's
        /// shader. Properties come out sorted by name because the block keeps them in a
        /// SortedDictionary.
        /// </summary>
        public void BlitFullscreenTriangle(RenderTexture source, RenderTexture destination, PropertySheet sheet, int pass)
        {
            destination.drawn = source.name + " through " + sheet.material.name
                + string.Concat(sheet.properties.values.Select(p => " " + p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public enum PostProcessEvent
    {
        BeforeTransparent = 0,
        BeforeStack = 1,
        AfterStack = 2,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PostProcessAttribute : Attribute
    {
        public readonly Type renderer;

        /// <summary>
        /// Only the renderer type is kept. eventType, menuItem and allowInSceneView are dropped
        /// here, while the library's attribute stores each of them as a field.
        /// </summary>
        public PostProcessAttribute(Type renderer, PostProcessEvent eventType, string menuItem, bool allowInSceneView = true)
        {
            this.renderer = renderer;
        }
    }

    public class PostProcessEffectSettings : ScriptableObject
    {
    }

    public class ParameterOverride<T>
    {
        public T value;

        public static implicit operator T(ParameterOverride<T> parameter) => parameter.value;
    }

    public class FloatParameter : ParameterOverride<float>
    {
    }

    public class TextureParameter : ParameterOverride<Texture>
    {
    }

    public abstract class PostProcessEffectRenderer
    {
        internal abstract void Use(PostProcessEffectSettings settings);
        public abstract void Render(PostProcessRenderContext context);
    }

    public abstract class PostProcessEffectRenderer<T> : PostProcessEffectRenderer where T : PostProcessEffectSettings
    {
        public T settings;

        internal override void Use(PostProcessEffectSettings settings) => this.settings = (T)settings;
    }

    public class MaterialPropertyBlock
    {
        internal SortedDictionary<string, object> values = new SortedDictionary<string, object>();

        public void SetFloat(string name, float value) => values[name] = value;
        public void SetTexture(string name, Texture value) => values[name] = value;
    }

    public class PropertySheet
    {
        public Material material;
        public MaterialPropertyBlock properties = new MaterialPropertyBlock();
    }

    /// <summary>
    /// One sheet a shader, kept from frame to frame.
    /// </summary>
    public class PropertySheetFactory
    {
        Dictionary<Shader, PropertySheet> sheets = new Dictionary<Shader, PropertySheet>();

        public PropertySheet Get(Shader shader)
        {
            if (!sheets.ContainsKey(shader))
                sheets[shader] = new PropertySheet { material = new Material(shader) };
            return sheets[shader];
        }
    }

    public class PostProcessRenderContext
    {
        public PropertySheetFactory propertySheets;
        public CommandBuffer command = new CommandBuffer();
        public RenderTexture source;
        public RenderTexture destination;
    }

    /// <summary>
    /// On the camera's object: renders the listed effects, each through the renderer that its
    /// [PostProcess] attribute names.
    /// </summary>
    public class PostProcessLayer : MonoBehaviour
    {
        public List<PostProcessEffectSettings> effects = new List<PostProcessEffectSettings>();
        Dictionary<PostProcessEffectSettings, PostProcessEffectRenderer> renderers = new Dictionary<PostProcessEffectSettings, PostProcessEffectRenderer>();
        PropertySheetFactory sheets = new PropertySheetFactory();

        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            foreach (var effect in effects)
            {
                if (!renderers.ContainsKey(effect))
                {
                    var renderer = (PostProcessEffectRenderer)Activator.CreateInstance(effect.GetType().GetCustomAttribute<PostProcessAttribute>().renderer);
                    renderer.Use(effect);
                    renderers[effect] = renderer;
                }
                renderers[effect].Render(new PostProcessRenderContext { propertySheets = sheets, source = source, destination = destination });
                source = destination;
            }
        }
    }
}
