/*
 * Base of the dialogs. A dialog is a screen of its own scene, loaded through the SceneManager with
 * its data and a handler; it grows its content in when shown (playing one of
 * Game.DefaultDialogOpenSfxs) and shrinks it out when closed, answering the handler with a result.
 */
using System;
using Tween;
using UnityEngine;

namespace Hive
{
    public abstract class Dialog : SceneScreen, ISelfAnimatible
    {
        public const string RES_POSITIVE = "POSITIVE";
        public const string RES_NEGATIVE = "NEGATIVE";

        private const float ANIMATION_TIME = 0.25f;

        private struct Args
        {
            public object Data;
            public DialogHandler Handler;
        }

        [SerializeField]
        protected RectTransform _content;

        private DialogHandler _handler;
        private bool _closed;

        protected static void Open(string sceneName, object data, DialogHandler handler)
        {
            SceneManager.Instance.LoadScene(new SelfAnimatibleInTransition(sceneName, new Args { Data = data, Handler = handler }));
        }

        public override void OnLoaded(object data)
        {
            var args = (Args)data;
            _handler = args.Handler;
            OnShow(args.Data);
        }

        protected virtual void OnShow(object data)
        {
        }

        protected void Close(string result)
        {
            if (_closed) return;
            _closed = true;
            SceneManager.Instance.UnloadScene(new SelfAnimatibleOutTransition(gameObject.scene));
            if (_handler != null)
            {
                _handler(this, result);
            }
        }

        public void AnimateIn(Action onCompleted)
        {
            var sfxs = Game.DefaultDialogOpenSfxs;
            if (sfxs.Count > 0)
            {
                SoundManager.Instance.PlaySfx(sfxs[Help.Random.Next(0, sfxs.Count)]);
            }
            _content.localScale = new Vector3(0f, 0f, 1f);
            _content.RunTween(new Sequence(
                new EaseExponentialOut(new ScaleTo(1f, 1f, ANIMATION_TIME)),
                new InvokeAction(onCompleted)));
        }

        public void AnimateOut(Action onCompleted)
        {
            _content.RunTween(new Sequence(
                new EaseExponentialIn(new ScaleTo(0f, 0f, ANIMATION_TIME)),
                new InvokeAction(onCompleted)));
        }
    }
}
