/*
 * Pairs a text string with a Font, both public fields.
 */
using System.Drawing;

public class ControlTranslatedProps
{
    public string strText;
    public Font font;
}
