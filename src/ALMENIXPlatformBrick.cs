/*
 * Recolours one brick's mesh through per-vertex colours, sorting each vertex by the sign of its
 * local y and z.
 */
using UnityEngine;

public class ALMENIXPlatformBrick : MonoBehaviour
{
    public const float TileSize = 2f;

    private Mesh mesh;
    private Color[] arrColor;

    public void Create() {
        // Reading MeshFilter.mesh gives this renderer its own mesh instance, so recolouring one
        // brick does not tint other bricks built from the same prefab.
        mesh = this.GetComponent<MeshFilter>().mesh;
        // One colour slot per vertex, reused by every setter.
        arrColor = new Color[mesh.vertices.Length];
    }

    public void SetVertexColorFrontBackBottom(Color frontColor, Color backColor, Color btmColor) {
        // Vertices at exactly y = 0 take the bottom colour; among the top vertices z > 0 counts as
        // back and everything else as front.
        for (int i = 0; i < arrColor.Length; i++) {
            //  상단 정점인 경우
            if (mesh.vertices[i].y > 0) {
                //  상단의 뒷부분 색상
                if (mesh.vertices[i].z > 0) {
                    arrColor[i] = backColor;
                }
                //  상단의 앞부분 색상
                else {
                    arrColor[i] = frontColor;
                }
            }
            //  하단 정점인 경우
            else {
                arrColor[i] = btmColor;
            }
        }

        mesh.colors = arrColor;
    }

    public void SetVertexColorTopDown(Color topColor, Color downColor) {
        for (int i = 0; i < arrColor.Length; i++) {
            //  상단 정점인 경우
            if (mesh.vertices[i].y > 0) {
                arrColor[i] = topColor;
            }
            //  하단 정점인 경우
            else {
                arrColor[i] = downColor;
            }
        }

        mesh.colors = arrColor;
    }

    public void SetVertexColor(Color color) {
        for (int i = 0; i < arrColor.Length; i++) {
            arrColor[i] = color;
        }

        mesh.colors = arrColor;
    }
}
