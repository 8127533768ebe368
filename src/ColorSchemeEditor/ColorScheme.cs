/*
 * Holds one serialized color scheme: a target object, a list of presets, and a SchemeType that
 * decides how colors reach the target. ColorAccess picks the accessor. The four built-in types use
 * a shared static instance, and MaterialPropertyBlock uses the assigned SchemeAdapter asset. Apply
 * writes a preset through that accessor. The first Apply that finds a target records the target's
 * current colors for RevertChanges.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace ColorSchemeEditor
{
    [Serializable]
    public class ColorScheme
    {
        [SerializeField]
        public string schemeName;

        [SerializeField]
        private SchemeType schemeType;

        [SerializeField]
        [FormerlySerializedAs("target")]
        private UnityEngine.Object target;

        /// <summary>
        /// Matched against ColorSchemeTargetMarker.Id while target is null. If several markers
        /// share the id, the first one Array.Find meets wins.
        /// </summary>
        [SerializeField]
        private int targetId;

        [SerializeField]
        private SchemeAdapter schemeAdapter;

        [SerializeField]
        private List<ColorSchemePreset> colorSchemes;

        [SerializeField]
        private int schemeId;

        /// <summary>
        /// Not serialized, so it is null after each load. It is set once, by the first Apply that
        /// finds a target, and nothing here clears it.
        /// </summary>
        private ColorSchemePreset originalPreset;

        /// <summary>
        /// One instance per type serves every scheme, since these accessors keep no per-target
        /// state. MaterialPropertyBlock has no entry here.
        /// </summary>
        private static readonly Dictionary<SchemeType, IColorAccess> colorAccessByType = new Dictionary<SchemeType, IColorAccess>
        {
            {
                SchemeType.UiImage,
                new UiImageColorAccess()
            },
            {
                SchemeType.LineRenderer,
                new LineRendererColorAccess()
            },
            {
                SchemeType.TextMeshClassic,
                new TextMeshColorAccess()
            },
            {
                SchemeType.TextMeshPro,
                new TextMeshProColorAccess()
            }
        };

        public int SchemeId
        {
            get
            {
                return schemeId;
            }
            set
            {
                schemeId = value;
            }
        }

        public string SchemeName
        {
            get
            {
                return schemeName;
            }
            set
            {
                schemeName = value;
            }
        }

        public SchemeAdapter SchemeAdapter
        {
            get
            {
                return schemeAdapter;
            }
            set
            {
                schemeAdapter = value;
            }
        }

        /// <summary>
        /// Returns the serialized list itself, so a caller's edits change the scheme's data
        /// directly.
        /// </summary>
        public List<ColorSchemePreset> Presets
        {
            get
            {
                return colorSchemes;
            }
        }

        public bool IsNeedDrawSchemeAdapter
        {
            get
            {
                return SchemeType == SchemeType.MaterialPropertyBlock;
            }
        }

        public bool IsNeedDrawGradient
        {
            get
            {
                IColorAccess colorAccess = ColorAccess;
                return colorAccess != null && colorAccess.IsGradientApplicable;
            }
        }

        public IColorAccess ColorAccess
        {
            get
            {
                if (SchemeType == SchemeType.MaterialPropertyBlock)
                {
                    return schemeAdapter;
                }
                IColorAccess colorAccess;
                // TryGetValue leaves colorAccess null for a type with no entry, so callers get
                // null rather than an exception.
                colorAccessByType.TryGetValue(SchemeType, out colorAccess);
                return colorAccess;
            }
        }

        /// <summary>
        /// The asset cannot hold scene objects, so a missing target is looked up by the marker
        /// whose Id is targetId.
        /// </summary>
        private UnityEngine.Object Target
        {
            get
            {
                // Unity's == treats a destroyed object as null, so such a target is looked up
                // again. While no marker matches, every read repeats the scene scan.
                if (target == null)
                {
                    // FindObjectsOfType returns only active loaded objects, so a marker on an
                    // inactive object is not found.
                    ColorSchemeTargetMarker marker = Array.Find(UnityEngine.Object.FindObjectsOfType<ColorSchemeTargetMarker>(), m => m.Id == targetId);
                    target = marker != null ? marker.Target : null;
                }
                return target;
            }
        }

        public SchemeType SchemeType
        {
            get
            {
                return schemeType;
            }
            private set
            {
                schemeType = value;
            }
        }

        /// <summary>
        /// MaterialPropertyBlock schemes call the adapter even when target is null; other types
        /// skip a null target. Gradients are applied only on the non-adapter path. The first Apply
        /// to a target keeps its colors for RevertChanges.
        /// </summary>
        public void Apply(ColorSchemePreset preset)
        {
            UnityEngine.Object target = Target;
            // The check runs before the write below, so the snapshot holds the colors from before
            // the first preset.
            if (originalPreset == null && target != null)
            {
                originalPreset = new ColorSchemePreset
                {
                    PresetAlias = "Original",
                    Colors = ColorAccess.GetColor(target),
                    Gradient = ColorAccess.GetGradient(target)
                };
            }
            if (SchemeType == SchemeType.MaterialPropertyBlock)
            {
                if (schemeAdapter != null)
                {
                    // The adapter receives the target even when it is null.
                    schemeAdapter.SetColor(target, preset.Colors);
                }
            }
            else if (target != null)
            {
                ColorAccess.SetColor(target, preset.Colors);
                // Every type reaching this branch gets its accessor from colorAccessByType, and
                // all four of those have empty SetGradient bodies.
                ColorAccess.SetGradient(target, preset.Gradient);
            }
        }

        /// <summary>
        /// Does nothing before the first Apply; originalPreset is not serialized, so it starts null
        /// after every load.
        /// </summary>
        public void RevertChanges()
        {
            if (originalPreset != null)
            {
                // originalPreset is already set, so this Apply takes no new snapshot, and the
                // original stays fixed across repeated reverts.
                Apply(originalPreset);
            }
        }
    }
}
