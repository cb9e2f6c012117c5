using System;

namespace BelteVio
{
	/// <summary>
	/// Every method throws ArgumentNullException on a null array and returns 0 for an empty one
	/// rather than dividing by zero.
	/// </summary>
	public static class Statistics
	{
		///passed in the argument data from the function below, then calculates the mean of the data.
		///<param name="data">array of doubles</param>
		///<returns>the mean</returns>
		public static double Mean(double[] data)
		{
			
			double sum=0;
			if (data == null)
			{
				throw new ArgumentNullException("Statistics.Mean() requires a double array to work on");
			}
			if (data.Length != 0)
			{
				for(int k=0;k<data.Length;k++)
				{
					sum=sum+data[k];
				}

				sum = sum / data.Length;
			}
			return sum;
		}

		/// <summary>
		/// passed in the argument data from the function below, then calculates the mean of the data.
		/// </summary>
		/// <param name="data">array of floats</param>
		/// <returns>the mean</returns>
		public static Single Mean(Single[] data)
		{
			// Singles are summed in double to limit rounding, then narrowed only at the end.
			double sum=0;
			if (data == null)
			{
				throw new ArgumentNullException("Statistics.Mean() requires a float array to work on");
			}

			if (data.Length != 0)
			{
			
				for(int k=0;k<data.Length;k++)
				{
					sum=sum+data[k];
				}

				sum = sum / data.Length;
			}

			return (Single) sum;
		}


		/// <summary>      
		/// Calulates the standard deviation of the data passed in through the array
		/// using variance.
		/// </summary>
		/// <param name="data">array of doubles</param>
		/// <returns>standard deviation</returns>
		public static Double StandardDeviation(Double[] data)
		{
			double d = 0;
			if (data == null)
			{
				throw new ArgumentNullException("Statistics.StandardDeviation() requires a double array to work on");
			}
			if (data.Length != 0)
			{
				d = Math.Sqrt(Variance(data));
			}
			return d;
		}

		/// <summary>
		/// Calulates the standard deviation of the data passed in through the array
		/// using variance.
		/// </summary>
		/// <param name="data">array of floats</param>
		/// <returns>standard deviation</returns>
		public static Single StandardDeviation(Single[] data)
		{
			double d = 0;
			if (data == null)
			{
				throw new ArgumentNullException("Statistics.StandardDeviation() requires a double array to work on");
			}
			
			if (data.Length != 0)
			{
				// Variance is computed in double, narrowed to Single, then widened again before
				// the square root.
				d = Math.Sqrt((Double)Variance(data));
			}
			return (Single)d;
		}
		
		///Calulates the variance of the data passed in through the array
		///<param name="data">array of doubles</param>
		///<returns>the variance</returns>
		public static Double Variance(Double[] data)
		{
			double d = 0;
			if (data == null)
			{
				throw new ArgumentNullException("Statistics.Variance() requires a double array to work on");
			}
			if (data.Length != 0)
			{
			
				//math to calculate the variance.
				int i=0;    
				int length = data.Length;
				double v = 0;
				double sqSum = 0;
				double sum = 0;

				for (i=0;i<length;i++)
				{
					sum=sum + data[i];
				}
				for (i=0;i<length;i++)
				{
					v=data[i] - sum/length;
					sqSum=sqSum + (v * v);
				}
				// Population variance, dividing by n rather than n - 1, from squared deviations
				// about the mean. E.g. {1,2,3}: mean 2, squares 1 + 0 + 1 = 2, 2 / 3 = 0.667.
				d=sqSum/(length);
			}
			return d;
		}


		/// <summary>
		/// Calulates the variance of the data passed in through the array
		/// </summary>
		/// <param name="data">array of floats</param>
		/// <returns>the variance</returns>
		public static Single Variance (Single[] data)
		{
			double d = 0;
			if (data == null)
			{
				throw new ArgumentNullException("Statistics.Variance() requires a double array to work on");
			}
			if (data.Length != 0)
			{
			
				//math to calculate the variance.
				int i=0;    
				int length = data.Length;
				double v = 0;
				double sqSum = 0;
				double sum = 0;

				for (i=0;i<length;i++)
				{
					sum=sum + data[i];
				}
				for (i=0;i<length;i++)
				{
					v=data[i] - sum/length;
					sqSum=sqSum + (v * v);
				}
				d=sqSum/(length);
			}
			return (Single) d;
		}

	}
}
