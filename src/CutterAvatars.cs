/*
 * Makes a round avatar from a Texture2D. It crops the largest centred square, less a two-pixel
 * margin, and then clears every pixel outside the circle inscribed in that square. The input must
 * be a readable Texture2D, because any other Texture makes the cast yield null.
 */
using UnityEngine;


/// <summary>
/// Класс для обрезки аватаров друзей
/// </summary>
public class CutterAvatars : MonoBehaviour
{

	/// <summary>
	/// Метод округления краев фотографии
	/// </summary>
	/// <param name="texture">входящая необрезанная текстура</param>
	/// <returns>обрезанная текстура</returns>
	public static Texture2D roundingTexture(Texture texture)
	{		
		Texture2D texture2d = texture as Texture2D;
		// For a 100 by 80 image, size is 78 and the crop starts at (11, 1).
		int size = Mathf.Min(texture2d.width, texture2d.height) - 2;
		
		// определяем координаты для отсечения
		Vector2 pos = Vector2.zero;
		pos.x = Mathf.FloorToInt((texture2d.width - size) / 2f);
		pos.y = Mathf.FloorToInt((texture2d.height - size) / 2f);
		
		// создаём новую текстуру для обработки и выставляем размеры
		Texture2D rounded = new Texture2D(size, size, TextureFormat.ARGB32, false);
		 
		// забираем пиксели из оригинала со смещением
		rounded.SetPixels(texture2d.GetPixels((int)pos.x, (int)pos.y, size, size));
		// "Применяем" изменения		
		rounded.Apply(false ,false); 
 


		// Color of current pixel.   
	 	Color color = new Color(0,0,0,0);	

		// For each pixel in the texture... 
		for (int i = 0; i < size / 2 + 2; i++) 
		{ 
			for (int j = 0; j < size / 2 + 2; j++) 
			{ 

				// Get the distance from the center. 
				int ii = (i - size / 2);
				int jj = (j - size / 2);
				// Only one quadrant, plus a small margin, is scanned. Each pixel found outside the
				// radius is mirrored into the other three corners, since the circle is symmetric
				// about the centre.
				float distance = Mathf.Sqrt((ii) * (ii) + (jj) * (jj));  
		
								
				// If it's more than the radius... 
				if (distance > (size)/2.0f) 
				{ 
					// ...make the pixel transparent. 
					rounded.SetPixel(i,j, color); 
					rounded.SetPixel(i,size - j, color); 
					rounded.SetPixel(size - i,j, color); 
					rounded.SetPixel(size - i,size - j , color); 
				} 
			}  
		} 
		 
		// Apply the changes to the texture and return it.   
		rounded.Apply(false); 
		return rounded; 		
	}
}
