/*
 * Pairs a Material with the shader property to set (default "_Color") and a list of shader
 * parameter names.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuareTix.ColorSchemeEditor
{
    [System.Serializable]
    public class MaterialAdapter
    {
        public Material material;

        public string appliedParameter = "_Color";
        
        public List<string> shaderParams;
    }
}
