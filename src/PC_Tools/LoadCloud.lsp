; PC:LoadPCloud attaches a point cloud, scaled from its unit letter to the drawing's units (INSUNITS).
; Unit letters: E meter, C centimeter, L millimeter, I inch, F foot, Y the drawing's own unit.
(defun PC:UnitInMeters (insunits)
  (cond ((= insunits 1) 0.0254)
        ((= insunits 2) 0.3048)
        ((= insunits 4) 0.001)
        ((= insunits 5) 0.01)
        (T 1.0)
  )
)

(defun PC:LoadPCloud (path unit options / from scale)
  (setq from (cdr (assoc unit '(("E" . 6) ("C" . 5) ("L" . 4) ("I" . 1) ("F" . 2)))))
  (setq scale (if from (/ (PC:UnitInMeters from) (PC:UnitInMeters (getvar "INSUNITS"))) 1.0))
  (command "_.-POINTCLOUDATTACH" path "0,0,0" scale 0)
  (princ)
)
