/*
 * Names the kinds of scheme target, with None standing for no kind.
 */
namespace ColorSchemeEditor
{
    public enum SchemeType
    {
        None,

        MaterialPropertyBlock,

        UiImage,

        LineRenderer,

        TextMeshClassic,

        TextMeshPro
    }
}
