/*
 * Adapter asset that writes colors into the listed shader properties through the target Renderer's
 * MaterialPropertyBlock, so the material asset itself is left unchanged. Color slot i maps to
 * shaderProperties[i].
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace ColorSchemeEditor
{
    [CreateAssetMenu(order = 100, menuName = "ColorScheme/Material adapter", fileName = "MaterialSchemeAdapter1")]
    public class MaterialSchemeAdapter : SchemeAdapter
    {
        [SerializeField]
        private string[] shaderProperties;

        public string[] ShaderProperties
        {
            get
            {
                return shaderProperties;
            }
        }

        public override int ColorsCount
        {
            get
            {
                return shaderProperties.Length;
            }
        }

        public override void SetColor(Object target, Color[] colors)
        {
            Renderer renderer = (target as Component).GetComponent<Renderer>();
            MaterialPropertyBlock materialPropertyBlock = new MaterialPropertyBlock();
            // The existing block is read first, so overrides for other properties survive.
            // SetPropertyBlock replaces the whole block.
            renderer.GetPropertyBlock(materialPropertyBlock);
            // Writes only as many slots as both arrays share. With three properties and two
            // colors, the third property keeps its current block value.
            for (int j = 0; j < Mathf.Min(colors.Length, shaderProperties.Length); j++)
            {
                materialPropertyBlock.SetColor(shaderProperties[j], colors[j]);
            }
            renderer.SetPropertyBlock(materialPropertyBlock);
        }

        public override Color[] GetColor(Object target)
        {
            Renderer renderer = (target as Component).GetComponent<Renderer>();
            MaterialPropertyBlock materialPropertyBlock = new MaterialPropertyBlock();
            renderer.GetPropertyBlock(materialPropertyBlock);
            Color[] colors = new Color[shaderProperties.Length];
            for (int i = 0; i < shaderProperties.Length; i++)
            {
                // Reads only from the property block, not from the material.
                colors[i] = materialPropertyBlock.GetColor(shaderProperties[i]);
            }
            return colors;
        }

        public override string GetColorFieldNameByIndex(int index)
        {
            // Throws for an index outside shaderProperties.
            return shaderProperties[index];
        }
    }
}
