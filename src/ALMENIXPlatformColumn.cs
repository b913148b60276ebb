/*
 * Builds one vertical stack of six bricks and moves it as a single platform column. Create stacks
 * the bricks downward from the top, SetColor tints them from a base colour, SetLocalPosX puts the
 * column at height 0, and MoveRightMost drops it to -10 and eases it back up over ShowAniDuration.
 */
using System.Collections.Generic;
using UnityEngine;

public class ALMENIXPlatformColumn : MonoBehaviour
{
    private const int BrickCount = 6;
    private List<ALMENIXPlatformBrick> lBrick = new List<ALMENIXPlatformBrick>(BrickCount);
    private Vector3 vec3LocalPos = Vector3.zero;

    public const float ShowAniDuration = 1;

    public void Create(Object brickPref, Object brickTopPref) {
        ALMENIXPlatformBrick platformBlock;
        Transform trfBrick;
        Vector3 vec3Scale = new Vector3(2, 2, 2);
        Vector3 vec3Pos = new Vector3(0, 0.5f, 0);

        for (int i = 0; i < BrickCount; i++) {
            if (i == 0) {
                platformBlock = (Instantiate(brickTopPref) as GameObject).GetComponent<ALMENIXPlatformBrick>();

                // Only the top brick gets a ShadowReceiver, and only when the device is not
                // running OpenGL ES 2.
                if (SystemInfo.graphicsDeviceType != UnityEngine.Rendering.GraphicsDeviceType.OpenGLES2) {
                    platformBlock.gameObject.AddComponent<ShadowReceiver>();
                }
            }
            else {
                platformBlock = (Instantiate(brickPref) as GameObject).GetComponent<ALMENIXPlatformBrick>();
            }

            trfBrick = platformBlock.transform;
            trfBrick.parent = this.transform;

            // Bricks 0 to 4 are 2 units tall and the last is 6, forming a deep base.
            if (i < 5) {
                trfBrick.localScale = vec3Scale;
            }
            else {
                trfBrick.localScale = new Vector3(2, 6, 2);
            }

            // Each brick is centred half its height below the running cursor: top brick at -0.5
            // with its top face at 0.5, then -2.5, -4.5, -6.5, -8.5, and the tall base at -12.5,
            // reaching down to -15.5.
            vec3Pos.y -= trfBrick.localScale.y * 0.5f;
            trfBrick.localPosition = vec3Pos;

            platformBlock.Create();
            lBrick.Add(platformBlock);

            vec3Pos.y -= vec3Scale.y * 0.5f;
        }
    }

    public void SetLocalPosX(float posX) {
        vec3LocalPos.x = posX;
        vec3LocalPos.y = 0;
        
        this.transform.localPosition = vec3LocalPos;
    }

    public void MoveRightMost(float posX) {
        vec3LocalPos.x = posX;
        vec3LocalPos.y = -10;
        this.transform.localPosition = vec3LocalPos;

        LeanTween.moveLocalY(this.gameObject, 0, ShowAniDuration).setEase(LeanTweenType.easeOutBack);
    }

    public float GetLocalPosX() {
        return this.transform.localPosition.x;
    }

    public void SetColor(Color color) {
        //  기둥 브릭을 제외하고는 기둥 브릭보다 살짝 어둡고, 앞으로 갈수록 더 어두움
        Color dimColor = new Color(0, 0, 0);
        for (int i = 0; i < BrickCount; i++) {
            // Each channel gets up to 0.1 of jitter either way plus a darkening that grows with
            // depth; for brick 3 that extra drop lies between 0.15 and 0.45.
            dimColor.r = color.r + Random.Range(-0.1f, 0.1f) + i * Random.Range(-0.05f, -0.15f);
            dimColor.g = color.g + Random.Range(-0.1f, 0.1f) + i * Random.Range(-0.05f, -0.15f);
            dimColor.b = color.b + Random.Range(-0.1f, 0.1f) + i * Random.Range(-0.05f, -0.15f);

            if (i == 0) {
                // The top brick shades its upper face: front vertices 20% and back vertices 60%
                // toward white, bottom vertices at the dimmed colour.
                lBrick[i].SetVertexColorFrontBackBottom(Color.Lerp(dimColor, Color.white, 0.2f), Color.Lerp(dimColor, Color.white, 0.6f), dimColor);
            }
            else {
                lBrick[i].SetVertexColor(dimColor);
            }
        }
    }
}
