namespace PrileRel.Cybercity.Dialogs {
  /// <summary>
  /// Declares the namespace that CCAbstractMinigameController imports; nothing else lives here yet.
  /// </summary>
  internal static class DialogsNamespace {
  }
}
