/*
 * Empty subclass of GUIListItem that adds no members or behaviour.
 */
using MediaPortal.GUI.Library;

namespace NetflixAlphaPlugin
{
    class GUIListItemExt : GUIListItem
    {
    }
}
