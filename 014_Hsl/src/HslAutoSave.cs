/*
 * Runs three timed saves for one frame: an idle save, a forced save and an online save, each on a
 * timer the frame creates. The constructor only creates the timers and leaves them stopped. Init
 * loads the periods and on/off flags, starts whichever timers are enabled and sets isStart, which
 * many public calls check before touching a timer. When any timer fires, its handler stops all
 * three timers, asks the frame's proxy to save, then restarts each enabled timer from the due time
 * it reports. Dispose clears isStart, then stops and drops the timers.
 */
using System;

using HslAppModule;
using TalretecOfficeModule;

///////////////////////////
//
// AutoSave
//
// Title: 자동저장, 강제저장 기능
//
///////////////////////////

namespace Hsl
{
    public class HslAutoSave : IHslAutoSaveCli, IDisposable
    {
        /// <summary>
        /// Gives access to the timers and to the proxy that saves. It is null after Dispose, and
        /// then both save methods return without saving.
        /// </summary>
        private HslFrame frame = null;

        // 자동 저장 설정
        private HslTimer idleTimer = null;      //자동저장 타이머(자동저장기준 시간)
        private HslTimer forcedTimer = null;    //강제저장 타이머(강제저장기준 시간)
        /// <summary>
        /// Reset, Resume and the period setters read this flag to decide whether to restart or stop
        /// the idle timer. SetIdle sets it, even before Init.
        /// </summary>
        private bool isUseIdleTimer = false; //true:회의중 자동저장중
        private bool isUseForcedTimer = false; //true:강제저장중
        /// <summary>
        /// The idle period is always built in seconds and the forced period in minutes, both here
        /// and in Init and the setters.
        /// </summary>
        private TimeSpan idleTime = TimeSpan.Zero;      //자동저장기준 시간
        private TimeSpan forcedTime = TimeSpan.Zero;    //강제저장기준 시간

        // 온라인 저장
        private HslTimer dramezaSpaceTimer = null;      //온라인 저장 자동저장 타이머(자동저장주기)
        /// <summary>
        /// Only UpdateIntervalDramezaSpace fills this flag from the online configuration. While it
        /// is false, Reset and Resume keep the online timer stopped.
        /// </summary>
        private bool isAutoSaveDramezaSpace = false; //온라인 저장 자동저장기능 사용 여부
        private TimeSpan intervalDramezaSpace = TimeSpan.Zero; //온라인 저장 자동저장주기

        // dispose flag
        private bool isStart = false; // 초기화 완료 여부(초기화전 타이머 동작 방지)
        /// <summary>
        /// Makes a second Dispose call do nothing.
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// ID 값은 기존 코드를 따른다.
        /// </summary>
        private enum AutoSaveTimerID
        {
            /// <summary>
            /// Ids passed to the frame's AddTimer, one for each of the three timers.
            /// </summary>
            Idle = 1001,
            Forced = 1002,
            Idle_DramezaSpace = 1003, // 온라인 저장 자동저장
        }

        /// <summary>
        /// Fallback periods used by the constructor. IdleTime is read as seconds and the other two
        /// as minutes, so the defaults are 30 seconds, 10 minutes and 10 minutes.
        /// </summary>
        private enum DefaultAutoSaveTime
        {
            IdleTime = 30,
            ForcedTime = 10,
            intervalDramezaSpace = 10, // 온라인 저장 자동저장
        }

        /// <summary>
        /// The frame must be non-null, because a timer is created on it at once. Each timer gets
        /// its handler and is then stopped, so nothing fires before Init supplies the real
        /// settings.
        /// </summary>
        public HslAutoSave(HslFrame frame)
        {
            this.frame = frame;

            // Idle
            this.idleTime = new TimeSpan(0, 0, (int)DefaultAutoSaveTime.IdleTime);
            this.idleTimer = frame.AddTimer((int)AutoSaveTimerID.Idle, (int)DefaultAutoSaveTime.IdleTime);
            this.idleTimer.ExecuteTimer += ExecuteIdleTimer;
            this.idleTimer.Stop();

            // Forced
            this.forcedTime = new TimeSpan(0, (int)DefaultAutoSaveTime.ForcedTime, 0);
            this.forcedTimer = frame.AddTimer((int)AutoSaveTimerID.Forced, (int)DefaultAutoSaveTime.ForcedTime);
            this.forcedTimer.ExecuteTimer += ExecuteForcedTimer;
            this.forcedTimer.Stop();

            // 온라인 저장 자동 저장 기능 사용 설정
            this.intervalDramezaSpace = new TimeSpan(0, (int)DefaultAutoSaveTime.intervalDramezaSpace, 0); 
            this.dramezaSpaceTimer = frame.AddTimer((int)AutoSaveTimerID.Idle_DramezaSpace, (int)DefaultAutoSaveTime.intervalDramezaSpace);
            this.dramezaSpaceTimer.ExecuteTimer += ExecuteAutoSaveDramezaSpaceTimer;
            this.dramezaSpaceTimer.Stop(); // 타이머만 정의
        }

        #region IDisposable Implement
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// isStart is cleared first, so Pause, Resume and the idle and forced Reset calls do
        /// nothing from then on. Each timer is then stopped and forgotten, which also turns the
        /// online Reset and Resume into no-ops.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.isStart = false;

                this.frame = null;

                if (this.idleTimer != null)
                {
                    this.idleTimer.Stop();
                    this.idleTimer = null;
                }

                if (this.forcedTimer != null)
                {
                    this.forcedTimer.Stop();
                    this.forcedTimer = null;
                }

                // 온라인 저장
                if (this.dramezaSpaceTimer != null)
                {
                    this.dramezaSpaceTimer.Stop();
                    this.dramezaSpaceTimer = null;
                }
            }

            this.disposed = true;
        }

        /// <summary>
        /// 시작한다.
        /// </summary>
        public void Init(bool isIdle, int idleTime, bool isForced, int forcedTime)
        {
            // Idle is in seconds and forced in minutes. Init(true, 45, true, 15) runs the idle
            // save every 45 seconds and the forced save every 15 minutes, each first firing one
            // full period after this call.
            this.idleTime = new TimeSpan(0, 0, idleTime);
            this.forcedTime = new TimeSpan(0, forcedTime, 0);

            // SetIdle and SetForced do not check isStart, so they can start their timers here,
            // before isStart is set at the end.
            this.SetIdle(isIdle);
            this.SetForced(isForced);

            // The online settings must be read before the reset below, because
            // ResetAutoSaveDramezaSpace acts on the flag and interval that this call fills in.
            this.UpdateIntervalDramezaSpace();

            this.ResetAutoSaveDramezaSpace();

            // Set last. Until this point Resume, Pause, the idle and forced Reset calls and the
            // two period setters leave the idle and forced timers alone.
            this.isStart = true;
        }

        /// <summary>
        /// Continues each timer after Pause. A timer that is switched off is stopped again, not
        /// started.
        /// </summary>
        public void Resume()
        {
            if (!this.isStart)
                return;

            this.ResumeIdle();
            this.ResumeForced();

            // 온라인 저장 자동저장
            this.ResumeAutoSaveDramezaSpace();
        }

        /// <summary>
        /// Stops all three timers but changes no flag or period, so Resume can restart exactly the
        /// enabled ones.
        /// </summary>
        public void Pause()
        {
            if (!this.isStart)
                return;

            if (this.idleTimer != null)
                this.idleTimer.Stop();

            if (this.forcedTimer != null)
                this.forcedTimer.Stop();

            if (this.dramezaSpaceTimer != null)
                this.dramezaSpaceTimer.Stop();
        }

        /// <summary>
        /// IdleTime타이머를 사용할지를 결정한다.
        /// </summary>
        public void SetIdle(bool isAutoSave)
        {
            if (this.idleTimer == null)
                return;

            this.isUseIdleTimer = isAutoSave;

            if (isAutoSave)
            {
                // Due time and period both equal the full idle period, so turning saving on starts
                // the count from zero.
                this.idleTimer.Change(this.idleTime, this.idleTime);
            }
            else
                this.idleTimer.Stop();
        }

        /// <summary>
        /// Restarts the idle countdown from a full period and also restarts the online countdown.
        /// The forced timer keeps running as it was.
        /// </summary>
        public void ResetIdle()
        {
            if (this.idleTimer == null)
                return;

            if (!this.isStart)
                return;

            if (this.isUseIdleTimer)
                this.idleTimer.Change(this.idleTime, this.idleTime);
            else
                this.idleTimer.Stop();

            // 온라인 저장 자동저장
            this.ResetAutoSaveDramezaSpace();
        }

        /// <summary>
        /// Continues from the due time the timer reports. If it reports 12 seconds with a 30-second
        /// period, the next save comes after 12 seconds and then every 30. A report of zero or less
        /// restarts a full period.
        /// </summary>
        public void ResumeIdle()
        {
            if (this.idleTimer == null)
                return;

            if (!this.isStart)
                return;

            if (this.isUseIdleTimer)
            {
                TimeSpan dueTime = this.idleTimer.GetDueTime();
                if (dueTime > TimeSpan.Zero)
                   this.idleTimer.Change(dueTime, this.idleTime);
                else
                    this.idleTimer.Change(this.idleTime, this.idleTime);
            }
            else
                this.idleTimer.Stop();
        }

        /// <summary>
        /// 시간을 설정한다.
        /// </summary>
        public void SetIdleTime(int period)
        {
            // Before Init the new period is only stored, and Init then overwrites it with its own
            // idleTime argument. After Init the timer restarts at once if idle saving is on.
            if (this.idleTimer == null)
                return;

            this.idleTime = new TimeSpan(0, 0, period);

            if (!this.isStart)
                return;

            if (this.isUseIdleTimer)
                this.idleTimer.Change(this.idleTime, this.idleTime);
            else
                this.idleTimer.Stop();
        }

        /// <summary>
        /// 강제저장 타이머를 사용할지를 결정한다.
        /// </summary>
        public void SetForced(bool isAutoSave)
        {
            if (this.forcedTimer == null)
                return;

            this.isUseForcedTimer = isAutoSave;

            if (isAutoSave)
                this.forcedTimer.Change(this.forcedTime, this.forcedTime);
            else
                this.forcedTimer.Stop();
        }

        /// <summary>
        /// Unlike ResetIdle, this leaves the online timer untouched.
        /// </summary>
        public void ResetForced()
        {
            if (this.forcedTimer == null)
                return;

            if (!this.isStart)
                return;

            if (this.isUseForcedTimer)
                this.forcedTimer.Change(this.forcedTime, this.forcedTime);
            else
                this.forcedTimer.Stop();
        }

        /// <summary>
        /// Same due-time rule as ResumeIdle, in minutes. With 3 minutes reported and a 10-minute
        /// period, the next save comes after 3 minutes and then every 10.
        /// </summary>
        public void ResumeForced()
        {
            if (this.forcedTimer == null)
                return;

            if (!this.isStart)
                return;

            if (this.isUseForcedTimer)
            {
                TimeSpan dueTime = this.forcedTimer.GetDueTime();
                if (dueTime > TimeSpan.Zero)
                    this.forcedTimer.Change(dueTime, this.forcedTime);
                else
                    this.forcedTimer.Change(this.forcedTime, this.forcedTime);
            }
            else
                this.forcedTimer.Stop();
        }

        /// <summary>
        /// 시간을 설정한다.
        /// </summary>
        public void SetForcedTime(int period)
        {
            // The period is in minutes. As with SetIdleTime, a value set before Init is
            // overwritten by Init.
            if (this.forcedTimer == null)
                return;

            this.forcedTime = new TimeSpan(0, period, 0);

            if (!this.isStart)
                return;

            if (this.isUseForcedTimer)
                this.forcedTimer.Change(this.forcedTime, this.forcedTime);
            else
                this.forcedTimer.Stop();
        }

        /// <summary>
        /// Idle Time이 만료시 이벤트를 받는다.
        /// </summary>
        private void ExecuteIdleTimer()
        {
            // All timers are stopped while the save runs and then resumed. After Dispose,
            // SaveAutoSave returns because frame is null, and Resume returns because isStart is
            // false.
            this.Pause();
            this.SaveAutoSave();
            this.Resume();
        }

        /// <summary>
        /// Same pause, save and resume sequence as the idle handler, through the same save call.
        /// </summary>
        private void ExecuteForcedTimer()
        {
            this.Pause();
            this.SaveAutoSave();
            this.Resume();
        }

        // 온라인 저장
        private void ExecuteAutoSaveDramezaSpaceTimer()
        {
            // Same sequence, but it writes through the online save call.
            this.Pause();
            this.SaveAutoSave_DramezaSpace();
            this.Resume();
        }

        /// <summary>
        /// Does nothing when the frame or its proxy is gone, so a tick during shutdown saves
        /// nothing.
        /// </summary>
        private void SaveAutoSave()
        {
            if (this.frame == null)
                return;

            if (this.frame.FrameProxy == null)
                return;

            this.frame.FrameProxy.SaveAutoSaveDocument();
        }

        // 온라인 저장
        private void SaveAutoSave_DramezaSpace()
        {
            if (this.frame == null)
                return;

            if (this.frame.FrameProxy == null)
                return;

            this.frame.FrameProxy.SaveAutoSaveDocument_DramezaSpace();
        }

        //온라인 저장 설정과 예약시간(on/off),자동저장옵션 적용
        private bool IsAutoSaveDramezaSpace()
        {
            // Online saving counts as on only when the application's control engine is an
            // OfficeControlEngine with a configuration manager. Every other case reads as off.
            Talretec.Office.Controls.OfficeControlEngine ctrlEngine = (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine);
            if ((ctrlEngine != null) && (ctrlEngine.TalretecSpaceConfigManager != null))
                // 기본:자동저장 설정, 옵션:예약시간,자동저장 기능 사용.
                return ctrlEngine.TalretecSpaceConfigManager.IsIdleAutoSaveOnline();

            return false;
        }

        //온라인 저장 전용 자동 저장 주기(옵션)
        private TimeSpan GetAutoSaveIntervalDramezaSpace()
        {
            // The configured value is read as minutes. Without the engine or its manager, the
            // 10-minute default applies.
            Talretec.Office.Controls.OfficeControlEngine ctrlEngine = (HslApp.ControlEngine as Talretec.Office.Controls.OfficeControlEngine);
            if ((ctrlEngine != null) && (ctrlEngine.TalretecSpaceConfigManager != null))
                // 자동저장주기는 Default:10분.
                return new TimeSpan(0, ctrlEngine.TalretecSpaceConfigManager.GetIdleAutoSaveOnlineInterval(), 0);

            return new TimeSpan(0, (int)DefaultAutoSaveTime.intervalDramezaSpace, 0);
        }

        /// <summary>
        /// Restarts the online countdown from a full interval. It has no isStart check, so it works
        /// during Init before isStart is set.
        /// </summary>
        public void ResetAutoSaveDramezaSpace()
        {
            if (this.dramezaSpaceTimer == null)
                return;

            if (this.isAutoSaveDramezaSpace)
                this.dramezaSpaceTimer.Change(this.intervalDramezaSpace, this.intervalDramezaSpace);
            else
                this.dramezaSpaceTimer.Stop();
        }

        /// <summary>
        /// Same due-time rule as ResumeIdle, using the online interval, and also without an isStart
        /// check.
        /// </summary>
        public void ResumeAutoSaveDramezaSpace()
        {
            if (this.dramezaSpaceTimer == null)
                return;

            if (this.isAutoSaveDramezaSpace)
            {
                TimeSpan dueTime = this.dramezaSpaceTimer.GetDueTime();
                if (dueTime > TimeSpan.Zero)
                    this.dramezaSpaceTimer.Change(dueTime, this.intervalDramezaSpace);
                else
                    this.dramezaSpaceTimer.Change(this.intervalDramezaSpace, this.intervalDramezaSpace);
            }
            else
                this.dramezaSpaceTimer.Stop();
        }

        /// <summary>
        /// 자동저장 주기 - 여부, 설정 값 가져오기
        /// </summary>
        public void UpdateIntervalDramezaSpace()
        {
            // Only reads the settings. A running timer keeps its old interval until the next
            // ResetAutoSaveDramezaSpace or ResumeAutoSaveDramezaSpace programs it again.
            this.isAutoSaveDramezaSpace = this.IsAutoSaveDramezaSpace();
            this.intervalDramezaSpace = this.GetAutoSaveIntervalDramezaSpace();
        }
        #endregion
    }
}
