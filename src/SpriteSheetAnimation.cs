/*
 * Plays a sprite-sheet texture on this object's mesh by rewriting its UVs to show one tile at a
 * time, from a coroutine started in Start. Tiles are read left to right within a row and rows from
 * the top of the texture down, with frameDelay per tile and an extra frame between rows. curFrame
 * and normalizedTime expose progress; with loopAnimation on the cycle repeats forever, otherwise
 * it plays once and destroys the object if autodestruct is set.
 */
using UnityEngine;
using System.Collections;
 
public class SpriteSheetAnimation : MonoBehaviour
{
    public Texture2D    sequence;
    public bool         loopAnimation = true;
 
    public int          xTiles;
    public int          yTiles;
    public float        frameDelay = 0.03f;
    public bool         autodestruct;
 
    private int         _curFrame;
    private float       _normalizedTime;
 
    public int      curFrame
    {
        get
        {
            return _curFrame;
        }
    }
    public float    normalizedTime
    {
        get
        {
            return _normalizedTime;
        }
    }
 
    private IEnumerator AnimIE()
    {
 
        // Without a sequence texture the coroutine ends at once and does nothing.
        if ( sequence != null )
        {
            renderer.material.mainTexture = sequence;
 
            Mesh mh = gameObject.GetComponent< MeshFilter >().mesh;
            int uvCount = mh.uv.Length;
            // Each tile spans 1/xTiles by 1/yTiles of UV space: xTiles 4 and yTiles 2 give 0.25 by
            // 0.5, so the first tile starts at (0, 0.5).
            Vector2 frameSize = new Vector2( (float)sequence.width/xTiles/sequence.width, (float)sequence.height/yTiles/sequence.height );
            int frameCount = xTiles*yTiles;
 
            do
            {
                // The counter is increased before use, so normalizedTime is 1/frameCount on the
                // first frame and 1 on the last.
                _curFrame = 0;
                for ( int yStep = yTiles - 1; yStep >= 0; yStep-- )
                {
                    {
                        for ( int xStep = 0; xStep < xTiles; xStep++ )
                        {
                            Vector2 curFrameCoord = new Vector2( frameSize.x * xStep, frameSize.y * yStep );
 
                            Vector2[] newUV = new Vector2[uvCount];
                            // Only the first four UVs are written, so the mesh needs at least
                            // four, and any extra UVs get (0, 0).
                            newUV[ 0 ] = new Vector2( curFrameCoord.x, curFrameCoord.y );
                            newUV[ 1 ] = new Vector2( curFrameCoord.x + frameSize.x, curFrameCoord.y );
                            newUV[ 2 ] = new Vector2( curFrameCoord.x, curFrameCoord.y + frameSize.y );
                            newUV[ 3 ] = new Vector2( curFrameCoord.x + frameSize.x, curFrameCoord.y + frameSize.y );
                            mh.uv = newUV;
 
                            _curFrame++;
                            _normalizedTime = (float)_curFrame / frameCount;
                            yield return new WaitForSeconds( frameDelay );
                        }
                    }
                    yield return null;
                }
            } while ( loopAnimation );
            // Reached only when loopAnimation is false.
            if ( autodestruct ) GameObject.Destroy( gameObject );
        }
    }
 
    protected void Start()
    {
        StartCoroutine( "AnimIE" );
    }
}
