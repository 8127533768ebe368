/*
 * Holds a color scheme made of a target list and a preset list. Each preset maps color ids of the
 * form targetId.paramName to colors, and one preset index is active. The editing methods keep
 * presets, targets and material sets in step. After a preset or target change, they have each
 * affected target's material set rebuild its display params, which pushes colors to materials
 * through ColorSchemeManager. Color reads and writes first check the text before the first dot
 * against the target ids. With Newtonsoft JSON, only id and presets are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace QuareTix.ColorSchemeEditor
{
    [Serializable]
    public class ColorScheme
    {
        [JsonIgnore] public string displayName;
        public string id;
        [JsonIgnore] public List<Target> targets;
        public List<ColorSchemePreset> presets;

        // Used by the editor, don't save this:
        [JsonIgnore] public int activePreset;

        public void AddPreset() {
            var preset = new ColorSchemePreset();
            // With two presets the new id is Preset3. The new preset starts with no colors, so
            // every lookup in it gives white until a color is set.
            preset.id = "Preset" + (presets.Count + 1);
            presets.Add(preset);

            foreach (Target target in targets) {
                target.materialSet.RecalculateDisplayParams(this, target);
            }
        }

        public void RemovePreset(int index) {
            // At least one preset has to remain so that presets[activePreset] in GetColor has an
            // entry.
            if (presets.Count <= 1) {
                Debug.LogError("Cannot remove preset on a scheme with 1 or less presets!");
                return;
            }
            presets.RemoveAt(index);
            // Example: with 3 presets and activePreset 2, removing any one leaves 2, so
            // activePreset is pulled back to 1.
            if (activePreset >= presets.Count) activePreset = presets.Count - 1;

            foreach (Target target in targets) {
                target.materialSet.RecalculateDisplayParams(this, target);
            }
        }

        public void AddTarget(Target target) {
            targets.Add(target);
            foreach (ColorSchemePreset preset in presets) {
                // Seeds every preset with white for the new target's _Color id, e.g. Hull._Color.
                preset.SetColor(target.id + "." + "_Color", Color.white);
            }

            target.materialSet.RecalculateDisplayParams(this, target);
        }

        public Target GetTarget(string id) {
            return targets.Find(t => t.id == id);
        }

        public void RemoveTarget(Target target) {
            targets.Remove(target);
            foreach (ColorSchemePreset preset in presets) {
                // ToList copies the matching keys first, because removing from the dictionary
                // while enumerating its Keys would throw.
                foreach (string colorId in preset.colors.Keys.Where(k => Target.ColorIdToTargetId(k) == target.id).ToList()) {
                    preset.colors.Remove(colorId);
                }
            }
        }

        public void AddParamToTarget(Target target) {
            if (target.materialSet.adapters.Any(a => a.appliedParameter == "_Color"))
                Debug.LogError("You already have a color material! Use it by selecting it in the 'Display params'");
            else
                target.materialSet.adapters.Add(new MaterialAdapter());
        }

        public void RemoveParamFromTarget(Target target) {
            // At least one adapter is kept; otherwise the last adapter is dropped.
            if (target.materialSet.adapters.Count == 1)
                Debug.LogError("The target is left with just 1 display param!");
            else
                target.materialSet.adapters.RemoveAt(target.materialSet.adapters.Count - 1);
        }

        public void SetActivePreset(int index) {
            if (index < 0 || index >= presets.Count) {
                Debug.LogError("Tried to set an invalid preset, index " + index + ", " + presets.Count + " presets exist!");
                return;
            }
            activePreset = index;

            foreach (Target target in targets) {
                target.materialSet.RecalculateDisplayParams(this, target);
            }
            ColorSchemeManager.PresetChanged(this);
        }

        public Color GetColor(string colorId) {
            List<Target> linkedTargets = targets.FindAll(
                t => t.id == Target.ColorIdToTargetId(colorId)
            );

            // An id whose prefix names no target gives Color.clear. A known target with no stored
            // color gets white from the preset.
            if (linkedTargets.Count == 0) return Color.clear;
            return presets[activePreset].GetColor(colorId);
        }

        public void SetColor(ColorSchemePreset preset, Target target, int paramIndex, Color color) {
            SetColor(preset, target.GetColorId(paramIndex), color);
        }

        public void SetColor(ColorSchemePreset preset, string colorId, Color color) {
            List<Target> linkedTargets = targets.FindAll(
                t => t.id == Target.ColorIdToTargetId(colorId)
            );

            // For an unknown target the error is logged, and nothing is stored or announced.
            if (linkedTargets.Count == 0) {
                Debug.LogError($"No target with id '{colorId.Split('.')[0]}' exists! There is no color with id '{colorId}'!");
                return;
            }

            preset.SetColor(colorId, color);
            ColorSchemeManager.ColorChanged(this, colorId);
        }

        public ColorScheme Clone() {
            var clone = (ColorScheme)MemberwiseClone();
            // MemberwiseClone leaves targets shared with the original, so only presets and their
            // color dictionaries are copied. Color is a struct, so changing the clone's colors
            // does not reach the source.
            clone.presets = presets.Select(p => new ColorSchemePreset { displayName = p.displayName, id = p.id, colors = new Dictionary<string, Color>(p.colors) }).ToList();
            return clone;
        }
    }
}
