/*
 * Applies a random-jitter filter to a parent shape's bitmap, with the strength held in one short
 * that is set by constructor, parsed from the first comma-separated token of a settings string, or
 * copied from another instance, and saved back as "randomJitterClass=" plus that value.
 */
using System;
using System.Drawing;

using SliderBarCore;
namespace ZalleLia {
	[Serializable]
	public class randomJitterClass : ITransform {
		private IShape m_parentShape;
		private short m_jitterValue;

		/// <summary>
		/// The clone has no parent shape, so parentShape must be set before transform is called, or
		/// it throws.
		/// </summary>
		public ITransform clone() {
			randomJitterClass cloneValue = new randomJitterClass();
			cloneValue.m_jitterValue = m_jitterValue;
			return cloneValue;
		}

		public IShape parentShape {
			get { return m_parentShape; }
			set { m_parentShape = value; }
		}

		public randomJitterClass() {
		}

		public randomJitterClass(IShape shap, short jitterValue) {
			m_parentShape = shap;
			setJitterValue(jitterValue);
		}

		public randomJitterClass(IShape shap, stringUtils sUtils, string loadSettingsStr) {
			m_parentShape = shap;
			string[] tokens = sUtils.split(loadSettingsStr, ",");
			if (tokens.Length > 0) {
				m_jitterValue = Convert.ToInt16(tokens[0]);
			}
		}

		public string getSaveSettingsStr() {
			return "randomJitterClass=" + m_jitterValue;
		}

		public short jitterValue { 
			get { return m_jitterValue; }
		}

		private void setJitterValue(short jitterValue) {
			// Stores one more than given, so 4 becomes 5.
			m_jitterValue = (short)(jitterValue + 1);
		}

		public void update(ITransform tran) {
			// Throws InvalidCastException if tran is a different transform type.
			randomJitterClass fjTran = (randomJitterClass)tran;
			m_jitterValue = fjTran.m_jitterValue;
		}

		public bool transform() {
			if (m_parentShape.bitmap != null) {
				// Filters a copy and swaps it in, leaving the previous bitmap object unchanged.
				System.Drawing.Bitmap bmp = new Bitmap((Image)m_parentShape.bitmap);
				BitmapFilter.RandomJitter(bmp, m_jitterValue);
				m_parentShape.bitmap = bmp;
				return true;
			}
			return false;
		}
	}
}
