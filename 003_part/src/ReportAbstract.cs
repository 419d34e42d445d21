/*
 * Adds multi-pass progress on top of AbstractCommon: the bar spans loopCount passes of maxValue
 * steps each, and each pass's position is offset by the earlier passes.
 */
namespace 入札探偵 {
	public class ReportAbstract : AbstractCommon {

		private CsvProcess _csvProcess;
		public CsvProcess CsvProcess {
			get { return _csvProcess; }
			set { _csvProcess = value; }
		}

		private int _loopCount;
		public int LoopCount {
			get { return _loopCount; }
			set { _loopCount = value; }
		}
		private int _maxValue;
		public int MaxValue {
			get { return _maxValue; }
			set { _maxValue = value; }
		}
		public void ProgressStart(int loopCount, int maxValue) {
			LoopCount = loopCount;
			MaxValue = maxValue;
			int max = maxValue * loopCount;
			CallStartProgress(0, max);
		}
		public void ProgressChange(int currentLoopCount, int currentValue) {
			// Pass numbers are 1-based, so with MaxValue 100, pass 2 at value 30 gives 130.
			int currentPoint = (currentLoopCount-1) * MaxValue + currentValue;
			CallChangeProgress( currentPoint );
		}
		public void ProgressEnd() {
			CallEndProgress();
		}
		public void StatusWrite(string statusMessage) {
			CallWriteStatus(statusMessage); 
		}
	}
}
