; Loads ObleRa's LISP tools from the folder of this file; Options writes the language's PC_Tools name.
(setq PC:Dir (vl-filename-directory (findfile "Load.lsp")))
(load (strcat PC:Dir "/PC_Tools/LoadCloud.lsp"))
(if (findfile (strcat PC:Dir "/PC_Tools/PC_Tools_EN.lsp"))
  (load (strcat PC:Dir "/PC_Tools/PC_Tools_EN.lsp"))
)
(princ)
