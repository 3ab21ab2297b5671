using System;
using UnityEngine;

namespace CALNOTIX.TileMapping.Unity
{
    /// <summary>
    /// Clase en modo editor para poder configurar los atributos del TileMap.
    /// </summary>
	public class TileMap : MonoBehaviour
	{
        /// <summary>
        /// Cantidad de columnas para el tile map.
        /// </summary>
        public Int32 Columns;

        /// <summary>
        /// Cantidad de filas para el tile map.
        /// </summary>
        public Int32 Rows;

        /// <summary>
        /// Propiedad no visible en editor. Permite mostrar un marcador, para mostrar una posicion dentro del mapa.
        /// </summary>
        [HideInInspector]
        public Vector3 MarkerPosition;

        /// <summary>
        /// Ancho del tile.
        /// </summary>
        public float TileWidth = 1;

        /// <summary>
        /// Alto del tile.
        /// </summary>
        public float TileHeight = 1;

        // Inicialización de los campos Columns y Rows.
        public TileMap()
        {
            Columns = 20;
            Rows = 10;
        }

        /// <summary>
        /// Manejo de evento para responder al llamado de dibujar en el editor, en forma de grilla, las divisiones
        /// </summary>
		private void OnDrawGizmosSelected()
		{
			// Grid size in world units, e.g. 20 columns of width 1 and 10 rows of height 1 give a
			// 20 by 10 rectangle.
			float Width = Columns * TileWidth;
			float Height = Rows * TileHeight;

			// Gets the bottom left corner. The offset starts from here.
			Vector3 Offset = transform.position;

			Gizmos.color = Color.white;
			
			// Draws the corners.
			Gizmos.DrawLine(Offset, Offset + new Vector3(Width, 0));
			// The outer border is drawn first so the grey inner lines never cover it.
			Gizmos.DrawLine(Offset, Offset + new Vector3(0, Height));
			Gizmos.DrawLine(Offset + new Vector3(Width, 0), Offset + new Vector3(Width, Height));
			Gizmos.DrawLine(Offset + new Vector3(0, Height), Offset + new Vector3(Width, Height));

			Gizmos.color = Color.grey;

			// Drawing vertical lines
			for (float i = 1; i < Columns; i++) {
				Gizmos.DrawLine(Offset + new Vector3(i * TileWidth, 0), Offset + new Vector3(i * TileWidth, Height));
			}

			// Drawing horizontal lines
			for (float i = 1; i < Rows; i++) {
				Gizmos.DrawLine(Offset + new Vector3(0, i * TileHeight), Offset + new Vector3(Width, i * TileHeight));
			}

			Gizmos.color = Color.red;

			// Drawing the marker position.
			Gizmos.DrawWireCube(MarkerPosition, new Vector3(TileWidth, TileHeight, 1) * 1.1f);

		}

	}
}
