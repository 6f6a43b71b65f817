/// <summary>
/// Holds one sprite image's placement data, copied from a decoded table: integer ids, size and
/// offsets, plus double anchors.
/// </summary>
[System.Serializable]
public class SpriteImage
{
	
public System.Int32 fileId;

public System.Int32 width;

public System.Int32 height;

public System.Int32 imageId;

public System.Int32 offsetX;

public System.Int32 offsetY;

public System.Double anchorX;

public System.Double anchorY;

public SpriteImage(System.Collections.Hashtable p_imageData)
{
// Every key is read unconditionally through Boo's runtime unboxing, so the table must supply all
// eight values in convertible form.
fileId = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(p_imageData["fileId"]);
width = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(p_imageData["width"]);
height = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(p_imageData["height"]);
imageId = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(p_imageData["imageId"]);
offsetX = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(p_imageData["offsetX"]);
offsetY = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(p_imageData["offsetY"]);
anchorX = Boo.Lang.Runtime.RuntimeServices.UnboxDouble(p_imageData["anchorX"]);
anchorY = Boo.Lang.Runtime.RuntimeServices.UnboxDouble(p_imageData["anchorY"]);
}
}
