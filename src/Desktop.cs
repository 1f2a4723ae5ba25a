/*
 * Fills the desktop rect with a grid of wallpaper squares from a coroutine started in Start. It
 * yields a frame after every SquaresPerCycle squares to spread the instantiation cost over several
 * frames. Once every square exists, it starts all their fades together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Desktop : MonoBehaviour
{
    private RectTransform desktopRect;
    [SerializeField] private int squareSize;
    [SerializeField] private WallpaperElement ElementPrefab;
    [SerializeField] private int SquaresPerCycle = 10;

    private void Awake()
    {
        desktopRect = GetComponent<RectTransform>();
    }

    private void Start()
    {
        StartCoroutine(PopulateBackground());
    }

    IEnumerator PopulateBackground()
    {
        int desktopWidth = (int) desktopRect.rect.width;
        int desktopHeight = (int) desktopRect.rect.height;

        // Integer division plus one, together with the <= loops below, makes the grid overshoot
        // the rect. A 1920 by 1080 rect with 100-pixel squares gives 20 and 11 here, then 21 by
        // 12, which is 252 squares.
        int verticalColumns = (desktopWidth) / (squareSize) + 1;
        int horizontalRows = (desktopHeight) / (squareSize) + 1;

        int squareCounter = 0;
        List<WallpaperElement> elements = new List<WallpaperElement>();

        for(int verticalIndex  = 0; verticalIndex <= verticalColumns; verticalIndex++)
        {
            for(int horizontalIndex = 0; horizontalIndex <= horizontalRows; horizontalIndex++)
            {
                WallpaperElement _element = Instantiate(ElementPrefab, this.transform);
                RectTransform _elementRect = _element.GetComponent<RectTransform>();

                // Offsets are whole squares measured from this object's local origin.
                _elementRect.localPosition = new Vector3(verticalIndex * squareSize, horizontalIndex * squareSize);
                _elementRect.sizeDelta = Vector2.one * squareSize;
                squareCounter++;

                // SquaresPerCycle must be positive, because zero throws DivideByZeroException
                // here.
                if(squareCounter % SquaresPerCycle == 0)
                {
                    yield return 0;
                }

                elements.Add(_element);
            }
        }
        
        yield return 0;
        // The fades start only after every square has been created.
        elements.ForEach((WallpaperElement element) =>
        {
            element.StartFade();
        });
    }

    void Update()
    {
        
    }
}
