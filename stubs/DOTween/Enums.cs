// Stand-in for DOTween's public enums (DG.Tweening): the eases, loop types and rotate modes the
// game's scripts name. Part of a small working replacement for DOTween.
namespace DG.Tweening {
    // Unset is the value of an Ease field nobody assigned; it plays as the default ease (OutQuad).
    public enum Ease {
        Unset,
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InExpo, OutExpo, InOutExpo,
        InElastic, OutElastic,
        InBack, OutBack
    }

    public enum LoopType {
        Restart,
        Yoyo
    }

    public enum RotateMode {
        Fast,
        LocalAxisAdd
    }
}

// Stand-in placeholder: GameManager has `using DG.Tweening.Plugins.Options;` but uses nothing from it.
namespace DG.Tweening.Plugins.Options {
    internal static class OptionsPlaceholder { }
}
