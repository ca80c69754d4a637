/*
 * Stands in for 2D Toolkit's sprites (tk2dBaseSprite, tk2dSprite) and sprite collections
 * (tk2dSpriteCollectionData, tk2dSpriteDefinition): a sprite holds its colour and the id of the
 * sprite it shows, which SetSprite looks up by name in its collection. Nothing is drawn.
 */
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
    public tk2dSpriteDefinition[] spriteDefinitions;

    public int GetSpriteIdByName(string name, int defaultValue)
    {
        for (var i = 0; i < spriteDefinitions.Length; i++)
            if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
                return i;
        return defaultValue;
    }
}

public abstract class tk2dBaseSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    [SerializeField] private Color _color = Color.white;

    public Color color
    {
        get { return _color; }
        set { _color = value; }
    }

    public bool SetSprite(string spriteName)
    {
        var id = Collection != null ? Collection.GetSpriteIdByName(spriteName, -1) : -1;
        if (id == -1)
        {
            Debug.LogError("SetSprite - Sprite not found in collection: " + spriteName);
            return false;
        }
        spriteId = id;
        return true;
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}
