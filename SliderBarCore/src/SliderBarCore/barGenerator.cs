/*
 * Builds a slider bar bitmap with tick images drawn at even spacing along it, taking the bar, tick
 * image, offsets and tick count from a sliderItem at construction. getBarWithTicks works out the
 * spacing and the perpendicular centering in the bar's own orientation. It rounds a fractional gap
 * to whole pixels by changing the bar length, then has stretchBarAndAddTicks draw the scaled bar
 * and the ticks onto a new canvas. For vertical thermometer-style items it also writes the length
 * change back to the sliderItem.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SliderBarCore
{
	public class barGenerator
	{
		private Bitmap _barWithoutTicks = null;
		private Bitmap _tickImage = null;
		private int _startOffset = 0;
		private int _endOffset = 0;
		private int _perpendOffset = 0;
		private int _numTicks = 0;
		private bool _isVertical = false;
		private bool _excludeEndTicks = false;

		private eImageStretchMethod _stretchMethod;
		private sliderItem _sItem;

		public barGenerator(sliderItem sItem,eImageStretchMethod stretchMethod)
		{
			// generate the bar with ticks
			this._barWithoutTicks = sItem.barImage;
			this._tickImage = sItem.tickImage;
			this._startOffset = sItem.tickStartPosition;
			this._endOffset = sItem.tickEndPosition;
			this._perpendOffset = sItem.tickPerpendOffset;
			this._numTicks = sItem.numTicksOnBar;
			this._stretchMethod = stretchMethod;
			// Orientation comes from the bar image's shape; a missing or square bar counts as
			// horizontal.
			this._isVertical = ( _barWithoutTicks != null && _barWithoutTicks.Width < _barWithoutTicks.Height );
			this._excludeEndTicks = sItem.excludeEndTicks;
			this._sItem = sItem;

		}


		private Bitmap stretchBarAndAddTicks( int barLen, int targetLen, int barThickness, int topPerpendGap, 
										int bottomPerpendGap, int gapBeteenTicks, int tickThickness, int thicknessEnlarge, int tickLen )
		{
			Bitmap res = null;
			int thickness = 0;

			thickness = thicknessEnlarge;

			if ( _isVertical )
			{
				// The canvas is barLen long and thicker than the bar by thicknessEnlarge, leaving
				// room for ticks that stick out past the bar.
				res = new Bitmap( barThickness + thickness, barLen );
			}
			else
			{
				res = new Bitmap( barLen, barThickness + thickness );
			}

			Graphics g = Graphics.FromImage ( res );
			g.InterpolationMode=InterpolationMode.High;

			Rectangle rect = new Rectangle();

			// fill the background with transparent
			Color cc = Color.FromArgb( 0,255,0,0 );
			SolidBrush sb = new SolidBrush( cc );
			g.FillRectangle( sb, new Rectangle( 0,0,res.Width, res.Height ) );

			if ( _isVertical )
			{
				rect.Y = 0;

				// A negative gap means the ticks overhang this side, so the bar is shifted inward
				// by that amount.
				if ( topPerpendGap < 0 )
				{
					rect.X = Math.Abs( topPerpendGap );
				}
				rect.Width = barThickness;
				rect.Height = barLen;
			}
			else
			{
				rect.X = 0;

				if ( topPerpendGap < 0 )
				{
					rect.Y = Math.Abs( topPerpendGap );
				}
				rect.Width = barLen;
				rect.Height = barThickness;

			}


			// The bar is scaled into rect, so a barLen changed by gap rounding stretches or
			// shrinks it slightly.
			g.DrawImage( _barWithoutTicks, rect );

			//stretch tick and put
			float gap_X = 0;
			float gap_Y = 0;

			if ( _isVertical )
			{
				gap_Y += _startOffset;

				// Across the bar, ticks sit at topPerpendGap only when the bar was not shifted and
				// an offset is set, or when the bar is thicker than the tick; otherwise they sit
				// at zero.
				if ( _perpendOffset > 0 && rect.X == 0 )
				{
					gap_X = topPerpendGap;
				}

				if ( topPerpendGap > 0 && barThickness > tickLen )
				{
					gap_X = topPerpendGap;
				}
			}
			else
			{
				gap_X += _startOffset;

				if ( _perpendOffset > 0 && rect.Y == 0 )
				{
					gap_Y = topPerpendGap;
				}

				if ( topPerpendGap > 0 && barThickness > tickLen )
				{
					gap_Y = topPerpendGap;
				}
			}

			for ( int i = 0; i < _numTicks; i ++ )
			{
				// Skipped end ticks still advance the position, so the inner ticks keep their
				// places.
				if ( ( !_excludeEndTicks ) || ( _excludeEndTicks && i != 0 && i < _numTicks - 1 ) )
				{
					g.DrawImage( _tickImage, gap_X, gap_Y );
				}

				if ( _isVertical )
				{
					gap_Y += gapBeteenTicks + tickThickness;
				}
				else
				{
					gap_X += gapBeteenTicks + tickThickness;
				}

			}

			return res;
		}

		public Bitmap getBarWithTicks()
		{

			Bitmap res = null;

			// A single tick is spaced as if there were two, which keeps the gap division from
			// dividing by zero.
			int numTickForCalculation = ( _numTicks == 1 ) ? 2 : _numTicks;

			if ( _barWithoutTicks != null && _tickImage != null )
			{
				if ( _numTicks < 1 )
				{
					// Returns the original bitmap instance, not a copy.
					return _barWithoutTicks;
				}

				//based on start and end offset, calculate gap for ticks

				int wTouse = ( _isVertical ) ? _barWithoutTicks.Height : _barWithoutTicks.Width;
				int hTouse = ( _isVertical ) ? _barWithoutTicks.Width : _barWithoutTicks.Height;
				int wTickToUse = ( _isVertical ) ? _tickImage.Height : _tickImage.Width;
				int hTickToUse = ( _isVertical ) ? _tickImage.Width : _tickImage.Height;


				int availableWidth = wTouse;
				availableWidth = availableWidth - _startOffset;
				availableWidth = availableWidth + _endOffset;
				// Example: width 100, start offset 10, end offset 0, 5 ticks 4 wide gives 90
				// available, 70 remaining and a gap of 17.5.
				float remainWidth = availableWidth - numTickForCalculation * wTickToUse;
				float gap = remainWidth / ( numTickForCalculation - 1 );

				if ( gap < 0 )
				{
					gap = 0;
				}

				// has remainder
				if ( ( gap % 1 ) != 0 )
				{
					int round = (int)Math.Round(gap);
					float shortFor = round * ( numTickForCalculation - 1 ) - remainWidth;
					wTouse += (int)Math.Round(shortFor);

					gap = round;
				}



				// Example: bar 20 thick, tick 7 thick leaves 13, split as 7 and 6; a perpendicular
				// offset of 10 makes them 17 and -4, so the canvas grows by 4.
				int topPerpendGap = hTouse - hTickToUse;
				int bottomPerpendGap = (int)Math.Ceiling( topPerpendGap / (decimal)2 );
				int topPerpendGap2 = (int)Math.Floor( topPerpendGap / (decimal)2 );

				bottomPerpendGap += _perpendOffset;
				topPerpendGap2 -= _perpendOffset;

				//add image to bar with ticks
				int thicknessEnlarge = 0;
				if ( bottomPerpendGap < 0 )
				{
					thicknessEnlarge = thicknessEnlarge + -bottomPerpendGap;
				}
				if ( topPerpendGap2 < 0 )
				{
					thicknessEnlarge = thicknessEnlarge + -topPerpendGap2;
				}

				if ( thicknessEnlarge < 0 )
				{
					thicknessEnlarge = 0;
				}


				// bottomPerpendGap is passed into the topPerpendGap parameter, which decides the
				// tick placement and the bar shift.
				res = stretchBarAndAddTicks( wTouse, availableWidth, hTouse, bottomPerpendGap, topPerpendGap2, (int)gap, wTickToUse, thicknessEnlarge, hTickToUse );

				// we have to update some property of the thermometerUtil
				if ( this._barWithoutTicks != null && _sItem.isVertical() && _sItem.isThermStyle )
				{
					_sItem.thermBarlenChange = wTouse - _barWithoutTicks.Height - 2;
				}

			}
			else if ( _barWithoutTicks != null )
			{
				// Without a tick image the bar is returned as a new copy; with no bar the result
				// is null.
				res = new Bitmap( _barWithoutTicks );
			}

			return res;
		}

	}
}
