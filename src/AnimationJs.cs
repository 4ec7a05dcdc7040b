using UnityEngine;

// Sprite-sheet animation of a settings icon. The sheet is columnSize x rowSize frames; the material
// shows one frame, placed by its texture offset (column from the left, row from the top).
// While isAnimation is on, the frames run along the rows from rowFrameStart through rowFrames rows
// and start again; setFrame shows a frame and goes on from it.
[System.Serializable]
public class AnimationJs : MonoBehaviour
{
	public bool isAnimation;

	public int rowFrameStart;

	private int columnSize = 4;

	private int rowSize = 4;

	private int rowFrames = 2;

	private float framesPerSecond = 12;

	private int column;

	private int row;

	private float timeNext;

	public virtual void Update()
	{
		if (isAnimation && Time.time >= timeNext)
		{
			// At 12 frames per second, each frame lasts 1/12 s of game time.
			timeNext = Time.time + 1 / framesPerSecond;
			column++;
			if (column == columnSize)
			{
				column = 0;
				row++;
			}
			// With the defaults (start 0, 2 rows of 4), the cycle is eight frames over rows 0 and
			// 1.
			if (row >= rowFrameStart + rowFrames) row = rowFrameStart;
			setFrame(column, row);
		}
	}

	public virtual void setFrame(int col, int rowIndex)
	{
		column = col;
		row = rowIndex;
		// Texture v runs upward, so row 0 is the top: its y offset is 1 − 1/4 = 0.75.
		renderer.material.mainTextureOffset = new Vector2((float)column / columnSize, 1 - (float)(row + 1) / rowSize);
	}
}
