using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Drawing
{
	/// <summary>
	/// Batches colored 2D vertices, positioned in screen pixels with y down, and draws them as
	/// triangle or line lists between Begin and End. Colors are premultiplied (the particles pass
	/// color * alpha), so the batch draws with BlendState.AlphaBlend.
	/// </summary>
	public class PrimitiveBatch
	{
		// a multiple of both 2 and 3, so a full buffer always holds whole lines or triangles
		private const int BUFFER_SIZE							= 600;

		private readonly VertexPositionColor[] _vertices		= new VertexPositionColor[BUFFER_SIZE];
		private readonly GraphicsDevice _device;
		private readonly BasicEffect _effect;

		private PrimitiveType _primitiveType;
		private int _verticesPerPrimitive;
		private int _numVertices;

		public PrimitiveBatch(GraphicsDevice graphicsDevice)
		{
			this._device = graphicsDevice;
			this._effect = new BasicEffect(graphicsDevice);
			this._effect.VertexColorEnabled = true;
		}

		/// <summary>
		/// Starts a batch of PrimitiveType.TriangleList or PrimitiveType.LineList.
		/// </summary>
		public void Begin(PrimitiveType primitiveType)
		{
			// maps pixels to clip space for the current viewport, flipping y so it points down
			Viewport viewport = this._device.Viewport;
			this._effect.Projection = Matrix.CreateOrthographicOffCenter(0, viewport.Width, viewport.Height, 0, 0, 1);

			this._primitiveType = primitiveType;
			this._verticesPerPrimitive = primitiveType == PrimitiveType.LineList ? 2 : 3;
		}

		public void AddVertex(Vector2 position, Color color)
		{
			this._vertices[this._numVertices++] = new VertexPositionColor(new Vector3(position, 0), color);
			if (this._numVertices == BUFFER_SIZE)
				Flush();
		}

		public void End()
		{
			Flush();
		}

		private void Flush()
		{
			// a trailing incomplete primitive is dropped
			int primitiveCount = this._numVertices / this._verticesPerPrimitive;
			this._numVertices = 0;
			if (primitiveCount == 0)
				return;

			// the states are set on every flush since other batches may change them in between;
			// culling is off because the particle triangles come in either winding
			this._device.BlendState = BlendState.AlphaBlend;
			this._device.DepthStencilState = DepthStencilState.None;
			this._device.RasterizerState = RasterizerState.CullNone;

			this._effect.CurrentTechnique.Passes[0].Apply();
			this._device.DrawUserPrimitives(this._primitiveType, this._vertices, 0, primitiveCount);
		}
	}
}
