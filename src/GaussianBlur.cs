/*
 * Holds inspector settings for a Gaussian blur: a shader, an iteration count, a spread and a
 * downsample factor, each clamped by Range. The material property returns null.
 */
using UnityEngine;
using XLua;

/// <summary>
/// 高斯模糊脚本的C#实现.
/// </summary>
[LuaCallCSharp(GenFlag.No)]
public class GaussianBlur : MonoBehaviour
{
    //Blur Shader
    public Shader gaussianBlurShader;
    Material gaussianBlurMaterial = null;

	//自定义UI shader
    public Material material
    {
        get
        {
            //此处为了预计到后续拓展打算采用GaussianBlurUI而非Gaussian原有的变量（无TintColor），所以暂时未用 
            return null;
        }
    }
    [Range(0, 4)]
    public int iterations = 3;
    [Range(0.2f, 3.0f)]
    public float blurSpread = 0.6f;
    [Range(1, 8)]
    public int downSample = 2;
  
}
